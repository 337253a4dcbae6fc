using UnityEngine;

/// <summary>
/// 音效管理者: one-shot sounds on its own AudioSource.
/// </summary>
public class AudioManager : MonoBehaviour
{
    static AudioManager audioManager;
    public static AudioManager Instance
    {
        get { return audioManager; }
    }

    private AudioSource audioSource;

    void Awake()
    {
        audioManager = this;
        audioSource = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// 播放一次, unless voice is off.
    /// </summary>
    public void PlayShot(AudioClip _clip)
    {
        if (!Config.Setting.Voice) return;
        audioSource.PlayOneShot(_clip);
    }
}

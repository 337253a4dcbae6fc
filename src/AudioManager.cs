using UnityEngine;

/// <summary>
/// 音效管理者：在自己的AudioSource上播放一次性音效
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
    /// 播放一次，音效关闭时不播放
    /// </summary>
    public void PlayShot(AudioClip _clip)
    {
        if (!Config.Setting.Voice) return;
        audioSource.PlayOneShot(_clip);
    }
}

/*
 * Plays a one-shot click sound whenever a Button on the same GameObject is clicked. The clip is
 * loaded from Resources on each click and passed to AudioManager.
 */
using UnityEngine;
using UnityEngine.UI;
public class AudioPlay : MonoBehaviour
{
    [SerializeField]
    AudioType _audioType;

    void Awake()
    {
        if (GetComponent<Button>() != null)
        {
            GetComponent<Button>().onClick.AddListener(OnButtonClick);
        }
    }

    void OnDestroy()
    {
        if (GetComponent<Button>() != null)
        {
            // Removes every listener on the Button, not only the one that Awake added.
            GetComponent<Button>().onClick.RemoveAllListeners();
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }

    void OnButtonClick()
    {
        switch (_audioType)
        {
            case AudioType.button:
                AudioManager.Instance.PlayShot(Resources.Load<AudioClip>(Config.AudioClip.button_click));
                break;
        }
    }

    enum AudioType
    {
        button
    }
}

/*
 * Settings panel whose showing pauses the game and whose hiding resumes it, through
 * GameManager.SetGameState. Each show copies the stored Config.Setting flags onto both toggles;
 * each toggle change writes its flag back, saves it to PlayerPrefs as 1 or 0, and mutes or unmutes
 * the matching audio source.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置界面：音乐和音效开关，打开时游戏暂停
/// </summary>
public class SettingUI : BaseUI
{
    [SerializeField]
    Toggle togMusic;//音乐开关
    [SerializeField]
    Toggle togVoice;//音效开关

    void Start()
    {
        // Unity runs Start after the first OnEnable, so the first copy of the flags onto the
        // toggles happens before these listeners exist and does not call the handlers.
        togMusic.onValueChanged.AddListener(OnMusicChanged);
        togVoice.onValueChanged.AddListener(OnVoiceChanged);
    }

    void OnEnable()
    {
        GameManager.Instance.SetGameState(false);
        togMusic.isOn = Config.Setting.Music;
        togVoice.isOn = Config.Setting.Voice;
    }

    void OnDisable()
    {
        GameManager.Instance.SetGameState(true);
    }

    void OnMusicChanged(bool _isOn)
    {
        Config.Setting.Music = _isOn;
        PlayerPrefs.SetInt(Config.SettingName.Music, _isOn ? 1 : 0);
        GameManager.Instance.musicManager.musicSource.mute = !_isOn;
    }

    void OnVoiceChanged(bool _isOn)
    {
        Config.Setting.Voice = _isOn;
        PlayerPrefs.SetInt(Config.SettingName.Voice, _isOn ? 1 : 0);
        GameManager.Instance.musicManager.voiceSource.mute = !_isOn;
    }

    //关闭
    public void OnClickClose()
    {
        Hide();
    }
}

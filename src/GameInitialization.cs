/*
 * Runs startup in a fixed order on Start. NewVersion wipes saved data when the app version changes
 * and keeps only gold. GameFirstOpen seeds defaults when FirstOpen is unset. GameInit resets
 * per-session and per-day values, applies the saved audio and language settings, and opens the
 * mission UI. Because the wipe clears FirstOpen, the defaults are rewritten right after an update.
 */
using SonicBloom.Koreo;
using UnityEngine;

public class GameInitialization : MonoBehaviour
{
    string version = string.Empty;

    void Awake()
    {
        version = Application.version;
    }

    // Use this for initialization
    void Start()
    {
        NewVersion();

        GameFirstOpen();

        GameInit();
    }

    void Update()
    {

    }

    void NewVersion()
    {
        if (PlayerPrefs.GetString(Config.Game.Version) != version)
        {
            //保存相关数据
            int gold = PlayerPrefs.GetInt(Config.PlayerPrefs.Gold);

            // Gold is read first because DeleteAll removes every key, including gold, settings and
            // owned ships.
            PlayerPrefs.DeleteAll();

            //给相关数据赋值
            PlayerPrefs.SetInt(Config.PlayerPrefs.Gold, gold);

            //保存新版本号
            PlayerPrefs.SetString(Config.Game.Version, version);
        }
    }

    void GameFirstOpen()
    {
        // GetInt returns 0 for a missing key, so this runs on a fresh install and after the wipe
        // in NewVersion.
        if (PlayerPrefs.GetInt(Config.SettingName.FirstOpen) == 0)
        {
            //添加上次分享日期
            PlayerPrefs.SetString(Config.Mission.LastShareDate, System.DateTime.MinValue.ToString());

            //设置语言
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseSimplified:
                case SystemLanguage.ChineseTraditional:
                    Config.languageType = LanguageType.Chinese;
                    break;
                case SystemLanguage.English:
                    Config.languageType = LanguageType.English;
                    break;
                case SystemLanguage.French:
                    Config.languageType = LanguageType.French;
                    break;
                case SystemLanguage.German:
                    Config.languageType = LanguageType.German;
                    break;
                case SystemLanguage.Russian:
                    Config.languageType = LanguageType.Russian;
                    break;
                case SystemLanguage.Italian:
                    Config.languageType = LanguageType.Italian;
                    break;
                case SystemLanguage.Japanese:
                    Config.languageType = LanguageType.Japanese;
                    break;
                default:
                    Config.languageType = LanguageType.English;
                    break;
            }

            Tools.ChangeLanguage();

            Config.Game.FirstOpen = true;

            //音乐
            PlayerPrefs.SetInt(Config.PlayerPrefs.HaveMusicCount, 3);
            if (PlayerPrefs.GetInt(Config.PlayerPrefs.HaveMusicCount) == 0)
                PlayerPrefs.SetInt(Config.PlayerPrefs.HaveMusicCount, 1);

            PlayerPrefs.SetInt(Config.SettingName.FirstOpen, 1);

            //拥有飞机
            PlayerPrefs.SetInt(Config.PlayerPrefs.HaveShip + "0", 1);
            // Together with the line above, this marks ships 0, 2, 3 and 4 as owned and leaves
            // index 1 unset.
            for(int i = 2; i < 5; i ++)
            {
                PlayerPrefs.SetInt(Config.PlayerPrefs.HaveShip + i, 1);
            }
            PlayerPrefs.SetInt(Config.SettingName.Music, 1);
            PlayerPrefs.SetInt(Config.SettingName.Voice, 1);

            //关卡时间
            PlayerPrefs.SetFloat(Config.PlayerPrefs.GameTime, 9999);
        }
    }

    void GameInit()
    {
        NewDay();

        // The no-death level streak restarts at 0 on every launch, unlike the daily counters in
        // NewDay.
        PlayerPrefs.SetInt(Config.Mission.CrossLevelCountDontDead, 0 );

        Config.Setting.Music = PlayerPrefs.GetInt(Config.SettingName.Music) == 1;
        Config.Setting.Voice = PlayerPrefs.GetInt(Config.SettingName.Voice) == 1;
        // Mute is the inverse of the setting: only a stored 1 leaves a source audible, and 0 or a
        // missing key mutes it.
        GameManager.Instance.musicManager.musicSource.mute = !Config.Setting.Music;
        GameManager.Instance.musicManager.voiceSource.mute = !Config.Setting.Voice;

        Config.Game.BeginGame = false;

        // The saved Language int replaces whatever GameFirstOpen chose from the system language.
        Config.languageType = (LanguageType)PlayerPrefs.GetInt(Config.Setting.Language);
        Tools.ChangeLanguage();

        InitMission();
    }

    void NewDay()
    {
        // Today is packed as year*10000 + month*100 + day, which grows with each calendar day. A
        // plain comparison then tells whether today is later than the stored PlayDate; an equal or
        // earlier date returns early and leaves the daily counters alone.
        if (System.DateTime.Now.Year * 10000 + System.DateTime.Now.Month * 100 + System.DateTime.Now.Day <= PlayerPrefs.GetInt(Config.PlayerPrefs.PlayDate)) return;

        PlayerPrefs.SetInt(Config.Mission.LookAtVideoTimesToday, 0);
        PlayerPrefs.SetInt(Config.Mission.CollectGoldCoinToday, 0);
        PlayerPrefs.SetInt(Config.Mission.CrossHighestLevelToday, 0);

        // The old PlayDate is kept as LastPlayDate before it is overwritten with today.
        PlayerPrefs.SetInt(Config.PlayerPrefs.LastPlayDate, PlayerPrefs.GetInt(Config.PlayerPrefs.PlayDate));
        PlayerPrefs.SetInt(Config.PlayerPrefs.PlayDate, System.DateTime.Now.Year * 10000 + System.DateTime.Now.Month * 100 + System.DateTime.Now.Day);
    }

    public void InitMission()
    {
        // Random.Range with int arguments excludes the maximum, so Range(0, 1) yields 0.
        PlayerPrefs.SetInt(Config.Mission.RandomMissionIndex, Random.Range(0, 1));
            UIManager.Instance.OpenUI(Config.UIPrefab.MissionUI, UIShowAnimation.None);
    }
}

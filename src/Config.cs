/*
 * Holds shared constants and a few global runtime values: Resources paths for prefabs, UI and
 * audio, PlayerPrefs key names, tags and a scene name. Every field is static and writable, so
 * startup code such as GameInitialization assigns Setting, Game and languageType values that other
 * classes then read.
 */
using UnityEngine;

public static class Config
{
    public static class Path
    {
        /// <summary>
        /// Level and bossLevel end in an underscore, so they are path prefixes rather than full
        /// prefab paths.
        /// </summary>
        public static string Level = "Prefab/Level/Level_";
        public static string levelText = "Prefab/levelText";
        public static string LevelRest = "Prefab/LevelRest";
        public static string bossLevel = "Prefab/Boss/Boss_";

        public static string Share = "Prefab/share";
    }
    public static class SceneName
    {
        public static string Game = "Game";
    }

    public static class AudioClip
    {
        /// <summary>
        /// Paths are relative to a Resources folder; AudioPlay passes button_click to
        /// Resources.Load&lt;AudioClip&gt;.
        /// </summary>
        public static string music ="Audio/music";
        public static string button_click = "Audio/button_click";
        public static string plane_press = "Audio/plane_press";
    }

    /// <summary>
    /// These strings are the stored PlayerPrefs keys, so editing a value leaves earlier saves
    /// unread. HaveShip is a prefix that GameInitialization extends with a ship index, as in
    /// HaveShip_0.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string PlayerName = "PlayerName";
        public static string PlayerLevel = "PlayerLevel";
        public static string DeadTimes = "DeadTimes";
        public static string GameTime = "GameTime";
        public static string ShipName = "ShipName";
        public static string HaveShip = "HaveShip_";
        public static string SelectShipIndex = "SelectShipIndex";
        public static string HP = "HP";
        public static string Gold = "Gold";
        public static string LastPlayDate = "LastPlayDate";
        public static string PlayDate = "PlayDate";
        public static string HaveMusicCount = "HaveMusicCount";//拥有音乐数量
        public static string LastGreadDay = "LastGreadDay";
        public static string IsGread = "IsGread";
}

    public static class Tag
    {
        public static string TwoDButton = "2DButton";
        /// <summary>
        /// EndLine compares against the literal "Player" instead of this field, so the two must
        /// stay equal.
        /// </summary>
        public static string Player = "Player";
        public static string Untagged = "Untagged";
        public static string obstacle = "obstacle";//障碍物
        public static string ammo = "ammo";//子弹
    }

    public static class UIPrefab
    {
        /// <summary>
        /// These are Resources paths handed to UIManager.OpenUI, as GameInitialization does with
        /// MissionUI.
        /// </summary>
        public static string RankUI = "UIPrefab/RankUI";
        public static string SettingUI = "UIPrefab/SettingUI";
        public static string StartUI = "UIPrefab/StartUI";
        public static string GameUI = "UIPrefab/GameUI";
        public static string RegisterUI = "UIPrefab/RegisterUI";
        public static string HangarUI = "UIPrefab/HangarUI";
        public static string MusicUI = "UIPrefab/MusicUI";
        public static string DeadEffectUI = "UIPrefab/DeadEffectUI";
        public static string AskUI = "UIPrefab/AskUI";

        public static string LevelTeachUI = "UIPrefab/LevelTeachUI";

        public static string BackGroundUI = "UIPrefab/BackGroundUI";
        public static string MissionUI = "UIPrefab/MissionUI";
        public static string BlackUI = "UIPrefab/BlackUI";
        public static string HintUI = "UIPrefab/HintUI";
        public static string GreatUI = "UIPrefab/GreatUI";

    }

    public static class Prefab
    {
        public static string Title = "Prefab/Title";
        public static string SideLaser = "Prefab/sideLaser";
        public static string PassParticle = "Prefab/PassParticle";
        public static string ObstacleParticle = "Prefab/ObstacleParticle";
        public static string Hp = "Prefab/hp";
        public static string StartLineParticle = "Prefab/startLineParticle";
        public static string titleParticle = "Prefab/titleParticle";
        public static string LevelGoldCoin = "Prefab/Level_GoldCoin";

        public static string Prop = "Prefab/prop_";
        public static string TreasureBox = "Prefab/Obstacle/Demo/TreasureBox";
        public static string missionItem = "Prefab/mission-item";
    }

    public static class SettingName
    {
        public static string Voice = "Voice";
        public static string Music = "Music";
        public static string FirstOpen = "FirstOpen";
        /// <summary>
        /// CameraDistance is the vertical offset that CameraTarget adds above the player's y; the
        /// other members here are PlayerPrefs keys.
        /// </summary>
        public static int CameraDistance = 4;
        public static string teached = "teached";
    }

    public static class Setting
    {
        /// <summary>
        /// Pause, Voice and Music are live flags. GameInitialization fills Voice and Music from the
        /// SettingName keys. OpenKeyAssistant and Language are key names, and Language holds a
        /// LanguageType as an int.
        /// </summary>
        public static bool Pause = false;
        public static bool Voice = true;
        public static bool Music = true;
        public static string OpenKeyAssistant = "OpenKeyAssistant";
        public static string Language = "Language";
    }

    public static class Game
    {
        /// <summary>
        /// FirstOpen turns true during a first launch, and BeginGame is reset to false on each
        /// start. Version is the key for the last seen Application.version.
        /// </summary>
        public static bool FirstOpen = false;
        public static bool BeginGame = false;
        public static string Version = "Version";
    }

    public static class Mission
    {
        /// <summary>
        /// The three Today counters go back to 0 when GameInitialization sees a new day;
        /// CrossLevelCountDontDead goes back to 0 on every launch.
        /// </summary>
        public static string CrossLevelDontDeadTypeIndex = "CrossLevelDontDeadTypeIndex";
        public static string PlayerLevelTypeIndex = "PlayerLevelTypeIndex";//玩家等级
        public static string RandomMissionIndex = "RandomMissionIndex";//随机任务索引
        public static string ShareTypeIndex = "ShareTypeIndex";//关卡解锁任务类型
        public static string LastShareDate = "LastShareDate";

        public static string CollectGoldCoinToday = "CollectGoldCoinToaday";//记录今日收集的金币数量
        public static string CrossHighestLevelToday = "CrossHighestLevelToaday";//记录今日突破最高纪录数量
        public static string CrossHighestLevel = "CrossHighestLevel";//记录今日最远人类
        public static string CrossLevelCountDontDead = "CrossLevelsDontDead";//穿过关卡数量不死
        public static string LookAtVideoTimesToday = "LookAtVideoTimesToday";//记录今日领取次数
    }

    /// <summary>
    /// Twelve colours as six-digit hex strings without a leading #.
    /// </summary>
    public static string[] colors = new string[] {
      "f22209",
      "f01872",
      "e518cf",
      "ab34ea",
      "7456e8",
      "2795f0",
      "14ceda",
      "09dd9e",
      "2be52b",
      "9ae022",
      "ffe100",
      "ff8d0c" };

    /// <summary>
    /// Active UI language, set from the system language on a first launch and from the saved
    /// Language key at each start.
    /// </summary>
    public static LanguageType languageType;
}

/*
 * Builds the level chain from Resources prefabs: a normal level and a boss level chosen by
 * currLevelIndex, plus two rest levels created once and reused. GameManager calls InitLevel at
 * start. NewLevel runs after a level is cleared: it records mission progress and saves gold,
 * advances the index, rebuilds both levels, resets the rest levels and refreshes their level text.
 * Mission progress and the rating prompt are kept in PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// 关卡管理者
/// </summary>
public class LevelManager : MonoBehaviour
{
    [Header("初始关卡索引")]
    public int initLevelIndex = 1;//初始化关卡索引
    [HideInInspector]
    public int currLevelIndex = 0;//当前关卡索引
    [HideInInspector]
    public Level currLevel;//当前关卡
    [HideInInspector]
    public Level bossLevel;//boss关
    [HideInInspector]
    public Level levelRestT;//休息关
    [HideInInspector]
    public Level levelRestD;//休息关
    [HideInInspector]
    public Transform birthPoint;//出生点
    [HideInInspector]
    public bool isRest;//是否是休息关
    [HideInInspector]
    public int goldCoinHp;//金币关收集到的血量数量
    [HideInInspector]
    public int goldCoinShield;//金币关收集到的护盾数量
    private void Awake()
    {
        // Looked up by child name, so it is null if no child is called birthPoint.
        birthPoint = transform.Find("birthPoint");
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 初始化关卡
    /// </summary>
    public void InitLevel(int _index = 1)
    {
        // The index is set before building, because CreateLevel and CreateBoss load the prefabs
        // named by it.
        currLevelIndex = _index;
        CreateLevel();
        CreateBoss();
        CreateLevelRest();
    }

    /// <summary>
    /// 有新的关卡，在上个关卡的基础上+1
    /// </summary>
    public void NewLevel()
    {
        // Runs before the increment, so the missions see the index of the level just cleared.
        CheckMission();

        GameManager.Instance.SaveData();
        currLevelIndex++;

        // If either prefab for the next index is missing, play wraps to 1, not 0, so level 0 is
        // reached only through a tutorial start.
        if (Resources.Load<GameObject>(Config.Path.Level + currLevelIndex) == null || Resources.Load<GameObject>(Config.Path.bossLevel + currLevelIndex) == null)
            currLevelIndex = 1;

        Destroy(currLevel.gameObject);
        CreateLevel();

        CreateBoss();
        ResetRestLevel();
        // The attempt count restarts for the new level.
        GameManager.Instance.playTimesThisLevel = 1;
        RefreshRestlevelText();
        ShowGreatUI();
    }

    /// <summary>
    /// 检查是否完成任务
    /// </summary>
    public void CheckMission()
    {
        //当前最高关卡
        PlayerPrefs.SetInt(Config.Mission.CrossHighestLevel, Mathf.Max(PlayerPrefs.GetInt(Config.Mission.CrossHighestLevel), currLevelIndex));
        //今日最高关卡
        PlayerPrefs.SetInt(Config.Mission.CrossHighestLevelToday, Mathf.Max(PlayerPrefs.GetInt(Config.Mission.CrossHighestLevelToday), currLevelIndex));
        //连续过关没死亡
        PlayerPrefs.SetInt(Config.Mission.CrossLevelCountDontDead, PlayerPrefs.GetInt(Config.Mission.CrossLevelCountDontDead) + 1);
        // Type 0 completes at a streak of 5 and type 1 at 10. The check runs on every cleared
        // level, so it fires again while the stored type index still matches and the streak stays
        // at or above the threshold.
        for (int i = 0; i < 2; i++)
        {
            if (PlayerPrefs.GetInt(Config.Mission.CrossLevelDontDeadTypeIndex) == i && PlayerPrefs.GetInt(Config.Mission.CrossLevelCountDontDead) >= 5 * (i + 1))
            {
                UIManager.Instance.OpenUI<MissionUI>(Config.UIPrefab.MissionUI).MissionSuccess((CrossLevelDontDeadType)i);
            }
        }
        //玩家关卡等级
        for (int i = 0; i < 10; i++)
        {
            // Type i completes when the cleared level equals exactly 5 × (i + 1), that is levels
            // 5, 10 and so on up to 50.
            if (PlayerPrefs.GetInt(Config.Mission.PlayerLevelTypeIndex) == i && currLevelIndex == 5 * (i + 1))
            {
                UIManager.Instance.OpenUI<MissionUI>(Config.UIPrefab.MissionUI).MissionSuccess((PlayerLevelType)i);
            }
        }
    }

    /// <summary>
    /// 通过音频进行颜色改变
    /// </summary>
    /// <param name="_color"></param>
    public void ChangeColor(Color[] _color)
    {
        // Unity's object test is false for a null or destroyed level, so colour events that arrive
        // with no level are dropped.
        if (currLevel)
        {
            currLevel.ChangeColor(_color);
        }
    }

    /// <summary>
    /// 游戏胜利
    /// </summary>
    public void GameWin()
    {
        InitLevel(initLevelIndex);
    }

    /// <summary>
    /// 创建关卡
    /// </summary>
    void CreateLevel()
    {
        // A missing prefab leaves the current level in place.
        if (Resources.Load<GameObject>(Config.Path.Level + currLevelIndex) != null)
        {
            if (currLevel != null) Destroy(currLevel.gameObject);
            currLevel = Instantiate(Resources.Load<GameObject>(Config.Path.Level + currLevelIndex)).GetComponent<Level>();
            currLevel.Init();
        }
    }
    /// <summary>
    /// 创建boss
    /// </summary>
    void CreateBoss()
    {
        if (bossLevel != null)
        {
            foreach (Transform item in bossLevel.transform)
            {
                // Start and end lines are left out of the break effect; every other child spawns
                // an obstacle break at its position before the boss is destroyed.
                if (item.GetComponent<StartLine>() != null || item.GetComponent<EndLine>() != null) continue;
                GameManager.Instance.gameScene.ObstacleBreak(item.position);
            }
            Destroy(bossLevel.gameObject);
        }
        // There is no null check here: the boss prefab for currLevelIndex must exist. NewLevel's
        // wrap guarantees this, but InitLevel does not.
        bossLevel = Instantiate(Resources.Load<GameObject>(Config.Path.bossLevel + currLevelIndex)).GetComponent<Level>();
        bossLevel.Init();
    }
    /// <summary>
    /// 创建休息关
    /// </summary>
    public void CreateLevelRest()
    {
        // Both rest levels come from the same prefab and are created only once; later calls re-run
        // Init on the existing objects.
        if (levelRestT == null)
        {
            levelRestT = Instantiate(Resources.Load<GameObject>(Config.Path.LevelRest)).GetComponent<Level>();
            levelRestT.GetComponent<LevelRest>().Init();
        }
        levelRestT.Init();


        if (levelRestD == null)
        {
            levelRestD = Instantiate(Resources.Load<GameObject>(Config.Path.LevelRest)).GetComponent<Level>();
            levelRestD.GetComponent<LevelRest>().Init();
        }
        levelRestD.Init();
    }
    /// <summary>
    /// 游戏重启
    /// </summary>
    public void ResetLevel()
    {
        // Positions are captured before destruction and re-applied after Init, so the rebuilt
        // levels sit where the old ones were, wherever Init places them.
        Vector3 pos = currLevel.transform.position;
        Vector3 bossPos = bossLevel.transform.position;
        Destroy(currLevel.gameObject);
        Destroy(bossLevel.gameObject);
        currLevel = Instantiate(Resources.Load<GameObject>(Config.Path.Level + currLevelIndex)).GetComponent<Level>();
        bossLevel = Instantiate(Resources.Load<GameObject>(Config.Path.bossLevel + currLevelIndex)).GetComponent<Level>();
        currLevel.Init();
        bossLevel.Init();
        currLevel.transform.position = pos;
        bossLevel.transform.position = bossPos;
    }
    /// <summary>
    /// 重置休息关
    /// </summary>
    public void ResetRestLevel()
    {
        // CreateLevelRest must have run first; GameOver relies on this through its call here.
        levelRestT.GetComponent<LevelRest>().Init();
        levelRestD.GetComponent<LevelRest>().Init();
    }

    /// <summary>
    /// 刷新两个休息界面上的关卡编号
    /// </summary>
    public void RefreshRestlevelText()
    {
        levelRestT.levelText.Refresh();
        levelRestD.levelText.Refresh();
    }

    /// <summary>
    /// 显示评价界面
    /// </summary>
    void ShowGreatUI()
    {
        // The prompt shows only when level 15 is reached, no rating has been given, and the stored
        // day differs from today's. Only the day of the month is compared, so the 3rd of a later
        // month counts as the same day.
        if (currLevelIndex == 15 && PlayerPrefs.GetInt(Config.PlayerPrefs.IsGread) == 0)
        {
            if (PlayerPrefs.GetInt(Config.PlayerPrefs.LastGreadDay) != System.DateTime.Now.Day)
            {
                UIManager.Instance.OpenUI(Config.UIPrefab.GreatUI);
            }
        }
    }
}

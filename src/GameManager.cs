/*
 * Central game-state hub. Awake registers the static instance, gathers the sibling camera, level
 * and scene components, takes the player from StartUI and opens GameUI hidden. GameStart builds
 * the level and camera, then GameStart_CallBack runs a one-time setup that starts the game clock
 * and sizes hit points from the selected ship. The Hp, Gold and Energy setters clamp or record
 * their value and tween the matching GameUI element. Hp reaching 0 runs GameOver, which PlayAgain
 * later undoes through a delayed callback.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class GameManager : MonoBehaviour
{

    //实例对象
    static GameManager gameManager;
    public static GameManager Instance
    {
        get { return gameManager; }
    }

    [HideInInspector]
    public bool gameOver = false;//是否游戏结束
    [HideInInspector]
    public Player player;//玩家
    [HideInInspector]
    public CameraManager cameraManager;//摄像机管理者
    [HideInInspector]
    public LevelManager levelManager;//关卡管理者
    [HideInInspector]
    public GameScene gameScene;//游戏场景
    [HideInInspector]
    public GameUI gameUI;
    public MusicManager musicManager;
    [HideInInspector]
    public int maxHp = 2;
    [HideInInspector]
    private int hp = 2;
    [HideInInspector]
    public float maxEnergy = 2f;
    [HideInInspector]
    private int gold;
    [HideInInspector]
    private float energy;//能量
    [HideInInspector]
    public bool teachLevel = false;
    [HideInInspector]
    public float gameTime;//游戏时间
    [HideInInspector]
    public GUIManager GUI;
    [HideInInspector]
    public int playTimesThisLevel = 1;//这一关玩了多少次
    private bool gameInit;//是否初始化

    Sprite[] shipArr;

    private void Awake()
    {
        GUI = GetComponent<GUIManager>();
        // StartUI must already be registered in UIManager; otherwise GetUI returns null, the cast
        // gives null and reading player throws.
        player = (UIManager.Instance.GetUI(Config.UIPrefab.StartUI) as StartUI).player;
        Application.targetFrameRate = 60;
        // Instance stays null until this runs, so no component may use GameManager.Instance before
        // this Awake.
        gameManager = this;
        cameraManager = GetComponent<CameraManager>();
        levelManager = GetComponent<LevelManager>();
        gameScene = GetComponent<GameScene>();
        // OpenUI<GameUI> returns the GameUI component. It must be assigned before Energy is set
        // below, because the Energy setter tweens gameUI.energyImage.
        gameUI = UIManager.Instance.OpenUI<GameUI>(Config.UIPrefab.GameUI);//打开游戏界面
        UIManager.Instance.GetUI<GameUI>(Config.UIPrefab.GameUI).gameObject.SetActive(false);//默认关闭
        // With maxEnergy at its default of 2, energy starts full and the bar fills to 1.
        Energy = maxEnergy;

    }

    public void LoadData()
    {
        // The field first, so the setter sees no gain to count as today's coins; it still shows them.
        gold = PlayerPrefs.GetInt(Config.PlayerPrefs.Gold);
        Gold = gold;
    }

    public void SaveData()
    {
        // LevelManager.NewLevel calls this after each cleared level; the Gold setter itself writes
        // nothing to PlayerPrefs.
        PlayerPrefs.SetInt(Config.PlayerPrefs.Gold, Gold);
    }

    private void Start()
    {
        //数据加载
        LoadData();
    }


    void Update()
    {
        if (!Config.Setting.Pause && Config.Game.BeginGame) gameTime += Time.deltaTime;//关卡开始前游戏时间不计时
    }
    private void OnDestroy()
    {
    }
    /// <summary>
    /// 游戏失败结算
    /// </summary>
    public void GameOver()
    {
        // Hp can reach 0 more than once while dying; this flag lets only the first call act until
        // PlayerAgain_CallBack clears it.
        if (gameOver) return;

        gameOver = true;
        UIManager.Instance.OpenUI(Config.UIPrefab.DeadEffectUI);//打开死亡效果ui
        UIManager.Instance.GetUI(Config.UIPrefab.GameUI).GetComponent<GameUI>().ShowHideUI(true);//游戏ui隐藏

        //数据保存
        levelManager.ResetRestLevel();
        // Dying resets the no-death level streak used by CheckMission.
        PlayerPrefs.SetInt(Config.Mission.CrossLevelCountDontDead, 0);

        player.Dead();
    }

    /// <summary>
    /// 再玩一次，从这关开始，但计数只增不减
    /// </summary>
    public void PlayAgain()
    {
        // Revives the player but leaves gameOver set, so GameOver cannot fire again during the
        // 2-second blink while the player is suspended.
        player.Live();
        //游戏界面摄像机位置
        gameScene.ResetCameraTargetPosition();
        //摄像机抖动清零
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake.Instance.StopShaking();
        //黑边动画
        cameraManager.SetCinematics(true);
        //不受控制
        player.SetSuspension(true);
        //玩家闪烁
        player.Blink(2f);
        // The callback is invoked by its name as a string, so renaming PlayerAgain_CallBack stops
        // the revive from finishing. The 2-second delay matches the blink.
        Invoke("PlayerAgain_CallBack", 2f);
        // LevelManager.NewLevel resets this to 1, so it counts attempts on the current level only.
        playTimesThisLevel++;
        //UI更新
        levelManager.RefreshRestlevelText();
    }

    /// <summary>
    /// 再玩回调函数
    /// </summary>
    public void PlayerAgain_CallBack()
    {
        gameOver = false;
        //受控
        player.SetSuspension(false);
    }
    /// <summary>
    /// 关卡初始化
    /// </summary>
    public void GameStart()
    {
        // A tutorial run overwrites initLevelIndex with 0, so LevelManager.GameWin later restarts
        // at level 0 too.
        levelManager.initLevelIndex = teachLevel ? 0 : levelManager.initLevelIndex;
        levelManager.InitLevel(levelManager.initLevelIndex);//关卡初始化

        player = UIManager.Instance.GetUI(Config.UIPrefab.StartUI).GetComponent<StartUI>().player;
        player.SetInvincible(true);
        // GameStart_CallBack switches sprint off again.
        player.SetSprint(true);
        cameraManager.Init();
    }

    //游戏开始回调
    public void GameStart_CallBack()
    {
        //游戏开始反馈，初始化只调用一次
        if (gameInit) return;
        // gameInit is never cleared in this class, so this setup runs once for the life of this
        // GameManager even if GameStart runs again.
        gameInit = true;
        Config.Game.BeginGame = true;
        GetComponent<DebugManager>().enabled = true;
        gameScene.Init();//场景初始化
        player.Init();
        player.SetSprint(false);

        UIManager.Instance.GetUI(Config.UIPrefab.MusicUI).GetComponent<MusicUI>().Init();
        gameUI = UIManager.Instance.GetUI(Config.UIPrefab.GameUI) as GameUI;

        ShipModel shipModel = Tools.GetShipInfo(PlayerPrefs.GetInt(Config.PlayerPrefs.SelectShipIndex));
        // maxHp must be set before Hp, because the Hp setter clamps to maxHp. With the default of
        // 2 and a ship of 3, setting Hp first would leave hp at 2.
        maxHp = shipModel.MaxHp;
        Hp = shipModel.MaxHp;

        if (PlayerPrefs.GetInt(Config.Setting.OpenKeyAssistant) != 0)
            foreach (var item in gameScene.keyAssistant) item.SetActive(true);

    }

    /// <summary>
    /// 设置游戏状态
    /// </summary>
    /// <param name="_state">true 游戏中 false 游戏暂停</param>
    public void SetGameState(bool _state)
    {
        Config.Setting.Pause = !_state;
        // The collider is off while paused, so the frozen ship registers no collisions.
        player.GetComponent<PolygonCollider2D>().enabled = _state;
        if (_state)
        {
            player.rigidbody.WakeUp();
            // Restores the velocity saved on the last pause. Resuming without a prior pause
            // applies the zero vector that shipVelocity starts with.
            player.rigidbody.velocity = shipVelocity;

            if (PlayerPrefs.GetInt(Config.Setting.OpenKeyAssistant) != 0)
                foreach (var item in gameScene.keyAssistant) item.SetActive(true);
        }
        else
        {
            foreach (var item in gameScene.keyAssistant) item.SetActive(false);
            // The velocity is saved before it is zeroed; swapping these steps would store zero,
            // and the ship would not resume its motion.
            shipVelocity = player.rigidbody.velocity;
            player.rigidbody.Sleep();
            player.rigidbody.velocity = Vector2.zero;
        }
    }

    /// <summary>
    /// 进入金币关
    /// </summary>
    public void EnterGoldCoinSpace()
    {
        // While the ship flies through the coin area, the camera stops bounding the player, loses
        // its vertical lag and follows horizontally.
        gameScene.levelCoin.Init();
        player.cameraDead = false;//摄像机不受玩家限制
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.VerticalFollowSmoothness = 0;//摄像机没有滞后
                                                                                            //设置摄像机目标
        gameScene.cameraTarget.position = new Vector3(0, player.transform.position.y + Config.SettingName.CameraDistance, 0);
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.FollowHorizontal = true;//摄像机跟随玩家水平运动

        // The energy bar fills and then drains over 4 seconds, the same length as the DOMove
        // below, so it serves as the countdown.
        gameUI.energyImage.fillAmount = 1;
        // The ship's position is kept so EnterGoldCoinSpace_cb can put it back afterwards.
        shipPos = player.transform.position;
        //玩家飞到指定位置
        player.transform.position = new Vector3(-50, -10, 0);//起始位置
        player.SetInvincible(true);
        //金币关倒计时动画
        gameUI.energyImage.DOFillAmount(0, 4);
        player.transform.DOMove(new Vector3(-50, 8), 4).onComplete = () =>
        {
            // Sets the field directly and bypasses the setter, because the bar has already tweened
            // to 0.
            energy = 0;
            player.SetInvincible(false);
            player.rigidbody.velocity = Vector2.zero;
            // Keeps the saved y and z but forces x to 0 before the camera is re-targeted.
            player.transform.position = new Vector3(0, shipPos.y, shipPos.z);//飞船强制归位
            StartCoroutine(EnterGoldCoinSpace_cb());
        };

    }
    IEnumerator EnterGoldCoinSpace_cb()
    {
        // The steps run on separate frames: re-target the camera, restore the full saved position,
        // close the coin level, and only 0.2 seconds later re-bind the camera.
        yield return new WaitForEndOfFrame();
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.FollowHorizontal = true;//摄像机跟随玩家水平运动
        player.GetComponent<Collider2D>().enabled = false;
        gameScene.cameraTarget.position = new Vector3(0, player.transform.position.y + Config.SettingName.CameraDistance, 0);
        player.GetComponent<Collider2D>().enabled = true;
        yield return new WaitForEndOfFrame();
        player.transform.position = shipPos;
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.FollowHorizontal = false;
        yield return new WaitForEndOfFrame();
        gameScene.levelCoin.End();
        yield return new WaitForSeconds(0.2f);
        player.cameraDead = true;//摄像机限制玩家
        // Brings back the vertical lag that was zeroed on entry.
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.VerticalFollowSmoothness = 0.2f;
    }

    /// <summary>
    /// 临时停用摄像机上普通模式
    /// </summary>
    public void TempCloseCameraDead(float _time)
    {
        // Overlapping calls are not merged: each coroutine re-enables on its own timer, so calling
        // with 3 and then 1 at the same moment re-enables after 1 second.
        player.cameraDead = false;
        StartCoroutine(TempCloseCameraDead_ie(_time));
    }
    IEnumerator TempCloseCameraDead_ie(float _time)
    {
        yield return new WaitForSeconds(_time);
        player.cameraDead = true;
    }
    /// <summary>
    /// 刷新解锁曲目数量
    /// </summary>
    public void RefreshMusicCount()
    {
        // Three tracks plus one for each owned ship beyond five: 7 ships give 5 tracks and 5 ships
        // give 3. MusicManager.PlayBGM wraps its track index at this stored count.
        int musicCount = 3;
        musicCount += GetHavedShipCount() - 5;

        PlayerPrefs.SetInt(Config.PlayerPrefs.HaveMusicCount, musicCount);
    }
    /// <summary>
    /// 舰船种类数量
    /// </summary>
    /// <returns></returns>
    public int GetShipCount()
    {
        // The sprites are loaded once and cached. The ship count is half the sprite count, so 10
        // sprites give 5 ships, and an odd count rounds down.
        if (shipArr == null) shipArr = Resources.LoadAll<Sprite>("Images/Ship");
        return shipArr.Length / 2;
    }
    /// <summary>
    /// 获取已经拥有的舰船数量
    /// </summary>
    /// <returns></returns>
    public int GetHavedShipCount()
    {
        int count = 0;
        for (int i = 0; i < GetShipCount(); i++)
        {
            // A ship counts as owned only when its key, HaveShip plus the index, holds exactly 1.
            if (PlayerPrefs.GetInt(Config.PlayerPrefs.HaveShip + i) == 1) count++;
        }
        return count;
    }

    #region 变量访问器
    public int Hp
    {
        get { return hp; }
        set
        {
            // Only the upper bound is clamped: setting 5 with maxHp 3 stores 3.
            hp = Mathf.Min(value, maxHp);

            // The float cast keeps the ratio fractional, so 1 of 2 fills 0.5 instead of 0.
            gameUI.hpImage.DOFillAmount((float)hp / maxHp, 0.2f);

            // Only a value of exactly 0 calls GameOver.
            if (hp == 0) GameOver();//游戏结束

        }
    }
    public int Gold
    {
        get { return gold; }
        set
        {
            // Only gains add to today's collected coins: going from 100 to 130 adds 30, while
            // spending leaves the counter unchanged.
            if (value > gold)
            {
                PlayerPrefs.SetInt(Config.Mission.CollectGoldCoinToday, PlayerPrefs.GetInt(Config.Mission.CollectGoldCoinToday) + value - gold);
            }
            gold = value;
            gameUI.gold.DOText(gold.ToString(), 0.2f);
        }
    }
    public float Energy
    {
        get { return energy; }
        set
        {
            // Clamped to maxEnergy, so setting 3 with the default of 2 stores 2 and fills the bar
            // to 1.
            energy = Mathf.Min(value, maxEnergy);
            gameUI.energyImage.DOFillAmount(energy / maxEnergy, 0.2f);
        }
    }
    /// <summary>
    /// Pausing writes shipVelocity and resuming reads it; entering the coin area writes shipPos and
    /// leaving it reads it.
    /// </summary>
    Vector2 shipVelocity = new Vector2();
    Vector3 shipPos = Vector3.zero;
    #endregion
}

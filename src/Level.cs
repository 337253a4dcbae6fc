using UnityEngine;

/// <summary>
/// 关卡：子物体StartLine是底边，EndLine是顶边，中间放障碍物和道具
/// </summary>
public class Level : MonoBehaviour
{
    public delegate void shipDelegate();

    [HideInInspector]
    public LevelText levelText;//关卡文本，只有休息关有

    private bool listening;//是否已监听终点线

    private void Awake()
    {
        levelText = GetChild<LevelText>();
    }

    /// <summary>
    /// 叠放关卡：下休息关、当前关、boss关、上休息关，一个的起点线接着下一个的终点线
    /// </summary>
    public void Init()
    {
        LevelManager levelManager = GameManager.Instance.levelManager;
        if (this == levelManager.currLevel)
        {
            // 还没有下休息关时，让它（休息关预制体的高度）从出生点开始
            if (levelManager.levelRestD != null)
                SetBottom(levelManager.levelRestD.Top);
            else
                SetBottom(levelManager.birthPoint.position.y + Resources.Load<GameObject>(Config.Path.LevelRest).GetComponent<Level>().Height);
        }
        else if (this == levelManager.bossLevel)
        {
            SetBottom(levelManager.currLevel.Top);
        }
        else if (this == levelManager.levelRestT)
        {
            SetBottom(levelManager.bossLevel.Top);
        }
        else if (this == levelManager.levelRestD)
        {
            SetBottom(levelManager.currLevel.Bottom - Height);
        }

        if (levelText != null) levelText.Refresh();

        // 休息关会多次Init，只监听一次
        if (!listening)
        {
            listening = true;
            GetChild<EndLine>().shipExit += ShipExit;
        }
    }

    /// <summary>
    /// 飞船穿过终点线
    /// </summary>
    void ShipExit()
    {
        LevelManager levelManager = GameManager.Instance.levelManager;
        if (this == levelManager.bossLevel)
        {
            levelManager.NewLevel();
        }
        else if (this == levelManager.levelRestT)
        {
            // 两个休息关一样，飞船、摄像机目标和摄像机一起挪到下休息关的同一位置
            Vector3 distance = new Vector3(0, levelManager.levelRestT.transform.position.y - levelManager.levelRestD.transform.position.y, 0);
            GameManager.Instance.TempCloseCameraDead(1);
            GameManager.Instance.player.transform.position -= distance;
            GameManager.Instance.gameScene.cameraTarget.position -= distance;
            Camera.main.transform.position -= distance;
        }
    }

    /// <summary>
    /// 修改障碍物颜色
    /// </summary>
    public void ChangeColor(Color[] _color)
    {
        foreach (Transform item in transform)
        {
            Obstacle obstacle = item.GetComponent<Obstacle>();
            if (obstacle != null) obstacle.ChangeColor(_color[0]);
        }
    }

    /// <summary>
    /// 玩家无敌，障碍物可撞碎
    /// </summary>
    public void PlayerInvincible()
    {
        foreach (Transform item in transform)
        {
            Obstacle obstacle = item.GetComponent<Obstacle>();
            if (obstacle != null) obstacle.touchBreak = true;
        }
    }

    float Bottom
    {
        get { return GetChild<StartLine>().transform.position.y; }
    }

    float Top
    {
        get { return GetChild<EndLine>().transform.position.y; }
    }

    float Height
    {
        get { return Top - Bottom; }
    }

    void SetBottom(float _y)
    {
        transform.position += new Vector3(0, _y - Bottom, 0);
    }

    T GetChild<T>() where T : Component
    {
        foreach (Transform item in transform)
        {
            T component = item.GetComponent<T>();
            if (component != null) return component;
        }
        return null;
    }
}

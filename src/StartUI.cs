using UnityEngine;

/// <summary>
/// 开始界面：持有飞船。root是开始面板（全屏开始按钮、机库和任务按钮），
/// 面板隐藏后飞船留在游戏中
/// </summary>
public class StartUI : BaseUI
{
    public Player player;//玩家

    /// <summary>
    /// 刷新飞船
    /// </summary>
    public void RefreshShip()
    {
        player.Refresh();
    }

    /// <summary>
    /// 点击开始：第一次玩进入教学关，之后开始游戏
    /// </summary>
    public void OnClickStart()
    {
        bool teach = PlayerPrefs.GetInt(Config.SettingName.teached) == 0;
        GameManager.Instance.teachLevel = teach;
        GameManager.Instance.GameStart();
        UIManager.Instance.OpenUI(Config.UIPrefab.GameUI);//打开游戏界面
        if (teach)
        {
            UIManager.Instance.OpenUI(Config.UIPrefab.LevelTeachUI);//教学界面
            PlayerPrefs.SetInt(Config.SettingName.teached, 1);
        }
        // Only the panel hides: the ship is a child of this UI.
        root.gameObject.SetActive(false);
    }

    /// <summary>
    /// 打开机库
    /// </summary>
    public void OnClickHangar()
    {
        UIManager.Instance.OpenUI(Config.UIPrefab.HangarUI);
    }

    /// <summary>
    /// 打开任务
    /// </summary>
    public void OnClickMission()
    {
        UIManager.Instance.OpenUI(Config.UIPrefab.MissionUI);
    }
}

using UnityEngine;

/// <summary>
/// 开始界面: holds the ship. Its "root" is the start panel (a full-screen start button, the hangar
/// and mission buttons); the ship stays in play after the panel hides.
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
    /// 点击开始: the teaching level on the first play, then the game starts.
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

using DG.Tweening;
using SonicBloom.Koreo;
using UnityEngine;

/// <summary>
/// 游戏场景：通过GameManager.Instance.gameScene访问的场景物体（按键辅助、摄像机目标、金币关、
/// 无敌粒子）和随音乐变化的颜色
/// </summary>
public class GameScene : MonoBehaviour
{
    public GameObject[] keyAssistant = new GameObject[2];//按键辅助 0 左 1 右
    public Transform cameraTarget;//摄像机目标
    public LevelCoin levelCoin;//金币关
    public GameObject invincibleParticle;//无敌特效

    [HideInInspector]
    public Color[] colors = Tools.HexToColor(Config.colors);//场景颜色
    int colorIndex;//当前颜色索引

    /// <summary>
    /// 场景初始化：当前颜色交给关卡和音乐条
    /// </summary>
    public void Init()
    {
        ApplyColor();
    }

    public Color GetCurrColor()
    {
        return colors[colorIndex];
    }

    /// <summary>
    /// Koreographer event: the next colour, wrapping at the end.
    /// </summary>
    public void ChangeColor(KoreographyEvent _event)
    {
        colorIndex++;
        if (colorIndex >= colors.Length) colorIndex = 0;
        ApplyColor();
        // The side walls flash a laser in the new colour.
        foreach (SideWall wall in FindObjectsOfType<SideWall>())
            wall.ShowLaser(GetCurrColor());
    }

    void ApplyColor()
    {
        Color[] twoColor = Tools.GetTwoColor(colors, colorIndex);
        GameManager.Instance.levelManager.ChangeColor(twoColor);
        GameManager.Instance.musicManager.ChangeColor(twoColor);
    }

    /// <summary>
    /// 按键辅助闪烁：仅在按键辅助设置打开时，0左1右
    /// </summary>
    public void OpenKeyAssistant(int _side)
    {
        if (PlayerPrefs.GetInt(Config.Setting.OpenKeyAssistant) == 0) return;
        Transform key = keyAssistant[_side].transform;
        // Pops up and shrinks back, so repeated taps always end at scale 1.
        key.localScale = Vector3.one * 1.2f;
        key.DOScale(1, 0.2f);
    }

    public void SetInvincibleParticle(bool _enable)
    {
        invincibleParticle.SetActive(_enable);
    }

    /// <summary>
    /// 障碍物破碎特效
    /// </summary>
    public void ObstacleBreak(Vector3 _pos)
    {
        GameObject particle = Instantiate(Resources.Load<GameObject>(Config.Prefab.ObstacleParticle), _pos, Quaternion.identity);
        Destroy(particle, 1f);
    }

    /// <summary>
    /// 摄像机目标归位：飞船上方CameraDistance处
    /// </summary>
    public void ResetCameraTargetPosition()
    {
        cameraTarget.position = new Vector3(0, GameManager.Instance.player.transform.position.y + Config.SettingName.CameraDistance, 0);
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 音乐条：宽度随音乐变化的频谱条，游戏开始后显示
/// </summary>
public class MusicUI : BaseUI
{
    [SerializeField]
    Image[] bars;//音乐条

    [Header("最小宽度")]
    public float minWidth = 10;
    [Header("最大宽度")]
    public float maxWidth = 300;
    [Header("宽度系数")]
    public float widthRatio = 3000;

    void Start()
    {
        // Hidden until Init.
        foreach (var bar in bars) bar.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示音乐条
    /// </summary>
    public void Init()
    {
        foreach (var bar in bars) bar.gameObject.SetActive(true);
    }

    /// <summary>
    /// Bar i takes spectrum sample i: minWidth plus the sample times widthRatio, up to maxWidth.
    /// </summary>
    public void SetWidth(float[] _samples)
    {
        for (int i = 0; i < bars.Length; i++)
        {
            float width = Mathf.Min(minWidth + _samples[i] * widthRatio, maxWidth);
            (bars[i].transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
        }
    }

    /// <summary>
    /// 音乐条颜色：每条保留自己的透明度
    /// </summary>
    public void SetColor(Color _color)
    {
        foreach (var bar in bars) bar.color = new Color(_color.r, _color.g, _color.b, bar.color.a);
    }
}

/// <summary>
/// 界面隐藏动画
/// </summary>
public enum UIHideAnimation
{
    None,
    CenterMoveToLeft,
    CenterMoveToRight,
    Scale
}

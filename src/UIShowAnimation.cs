/// <summary>
/// 界面显示动画
/// </summary>
public enum UIShowAnimation
{
    None,
    LeftMoveToCenter,
    RightMoveToCenter,
    Scale
}

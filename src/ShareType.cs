/// <summary>
/// 分享任务，名字是I2的词条
/// </summary>
public enum ShareType
{
    Share
}

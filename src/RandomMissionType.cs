/// <summary>
/// 随机任务，名字是I2的词条
/// </summary>
public enum RandomMissionType
{
    LookAtVideo10Times//看10次视频
}

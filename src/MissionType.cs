/// <summary>
/// 任务类型，每种一条任务
/// </summary>
public enum MissionType
{
    CrossLevelDontDeadType,//连续过关不死
    PlayerLevelType,//玩家关卡等级
    RandomMissionType,//随机任务
    ShareType//分享
}

/// <summary>
/// 连续过关不死任务，索引存在Config.Mission.CrossLevelDontDeadTypeIndex，名字是I2的词条
/// </summary>
public enum CrossLevelDontDeadType
{
    Cross5LevelsWithoutDying,
    Cross10LevelsWithoutDying,
    Cross15LevelsWithoutDying
}

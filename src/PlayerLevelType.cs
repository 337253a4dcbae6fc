/// <summary>
/// 玩家关卡等级任务，索引存在Config.Mission.PlayerLevelTypeIndex，名字是I2的词条
/// </summary>
public enum PlayerLevelType
{
    ReachLevel5,
    ReachLevel10,
    ReachLevel15,
    ReachLevel20,
    ReachLevel25,
    ReachLevel30,
    ReachLevel35,
    ReachLevel40,
    ReachLevel45,
    ReachLevel50,
    AllLevelsDone//全部完成
}

/// <summary>
/// 道具类型
/// </summary>
public enum PropType
{
    HP,//生命
    Gold,//金币
    Energy,//能量
    Shield,//护盾
    Light//头灯
}

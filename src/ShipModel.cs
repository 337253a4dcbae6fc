/// <summary>
/// 舰船信息，由Tools.GetShipInfo生成
/// </summary>
public class ShipModel
{
    public int ID;
    public int SpriteW;//图片像素宽
    public int SpriteH;//图片像素高
    public float Width;//世界单位宽
    public float Height;//世界单位高
    public int MaxHp;//最大生命
}

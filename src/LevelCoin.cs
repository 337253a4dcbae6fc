using UnityEngine;

/// <summary>
/// 金币关：金币放在x=-50的飞行路线上
/// </summary>
public class LevelCoin : MonoBehaviour
{
    private GameObject level;//金币关

    public void Init()
    {
        End();
        level = Instantiate(Resources.Load<GameObject>(Config.Prefab.LevelGoldCoin), new Vector3(-50, 0, 0), Quaternion.identity);
    }

    public void End()
    {
        if (level != null) Destroy(level);
    }
}

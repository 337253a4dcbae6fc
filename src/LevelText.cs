using UnityEngine;

/// <summary>
/// 休息关上的文本：关卡编号和这一关玩的次数
/// </summary>
public class LevelText : MonoBehaviour
{
    public void Refresh()
    {
        GetComponent<TextMesh>().text = "LEVEL " + GameManager.Instance.levelManager.currLevelIndex + "  TRY " + GameManager.Instance.playTimesThisLevel;
    }
}

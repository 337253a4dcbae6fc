using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 休息关：三个宝箱（金币、生命、护盾）
/// </summary>
public class LevelRest : MonoBehaviour
{
    /// <summary>
    /// 初始化宝箱
    /// </summary>
    public void Init()
    {
        foreach (TreasureBox item in GetTreasureBoxes())
        {
            item.levelRest = this;
            item.Init();
            // An emptied coin chest opens again, as play again opens it.
            if (item.treasureBoxType == TreasureBox.TreasureBoxType.goldCoin && !item.GetComponent<Collider2D>().enabled) item.SetLidMoveState(true);
        }
    }

    /// <summary>
    /// 获取宝箱
    /// </summary>
    public GameObject GetTreasureBox(TreasureBox.TreasureBoxType _type)
    {
        foreach (TreasureBox item in GetTreasureBoxes())
        {
            if (item.treasureBoxType == _type) return item.gameObject;
        }
        return null;
    }

    /// <summary>
    /// 打开或关闭所有宝箱
    /// </summary>
    public void SetTreasureBoxState(bool _open)
    {
        foreach (TreasureBox item in GetTreasureBoxes())
        {
            item.SetLidMoveState(_open);
        }
    }

    /// <summary>
    /// 重置休息关：金币箱重新装满
    /// </summary>
    public void RestLevelReset()
    {
        Init();
    }

    List<TreasureBox> GetTreasureBoxes()
    {
        List<TreasureBox> boxes = new List<TreasureBox>();
        foreach (Transform item in transform)
        {
            if (item.GetComponent<TreasureBox>() != null) boxes.Add(item.GetComponent<TreasureBox>());
        }
        return boxes;
    }
}

using UnityEngine;

/// <summary>
/// 调试管理者: enabled when the game starts (GameManager.GameStart_CallBack); it does nothing.
/// </summary>
public class DebugManager : MonoBehaviour
{
}

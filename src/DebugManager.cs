using UnityEngine;

/// <summary>
/// 调试管理者：游戏开始时启用（GameManager.GameStart_CallBack），不做任何事
/// </summary>
public class DebugManager : MonoBehaviour
{
}

using UnityEngine;

/// <summary>
/// 关卡起点线，标出关卡的底边
/// </summary>
public class StartLine : MonoBehaviour
{
}

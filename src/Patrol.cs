using UnityEngine;

/// <summary>
/// 巡逻：在起点和起点+offset之间来回移动
/// </summary>
public class Patrol : MonoBehaviour
{
    [Header("移动距离")] public Vector3 offset = new Vector3(4, 0, 0);
    [Header("单程时间")] public float time = 2;

    private Vector3 startPos;
    private float progress;//0到1
    private int direction = 1;

    void Start()
    {
        startPos = transform.localPosition;
    }

    void Update()
    {
        progress += direction * Time.deltaTime / time;
        if (progress >= 1)
        {
            progress = 1;
            direction = -1;
        }
        else if (progress <= 0)
        {
            progress = 0;
            direction = 1;
        }
        transform.localPosition = startPos + offset * progress;
    }
}

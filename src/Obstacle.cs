using UnityEngine;

/// <summary>
/// 障碍物
/// </summary>
public class Obstacle : MonoBehaviour
{
    [HideInInspector]
    public bool touchBreak;//无敌的飞船碰到时破碎

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (touchBreak && collision.tag == Config.Tag.Player && GameManager.Instance.player.invincible)
        {
            GameManager.Instance.gameScene.ObstacleBreak(transform.position);
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 修改颜色，保留透明度
    /// </summary>
    public void ChangeColor(Color _color)
    {
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        sprite.color = new Color(_color.r, _color.g, _color.b, sprite.color.a);
    }
}

/*
 * A side wall that follows the camera's height each frame and knocks the ship back toward the
 * middle on contact. The knockback is skipped while the ship is invincible, in debug mode, or the
 * level is at rest. ShowLaser flashes short-lived lasers along the wall.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class SideWall : MonoBehaviour
{
    [Header("反作用力")] public float CounteractionForce = 200;
    [Header("激光时间")] public float laserTime = 0.1f;
    [HideInInspector] public List<SpriteRenderer> laserList = new List<SpriteRenderer>();

    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
        transform.position = new Vector2(transform.position.x, Camera.main.transform.position.y);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag != Config.Tag.Player
            || GameManager.Instance.player.invincible
            || GameManager.Instance.player.DebugModel
            || GameManager.Instance.levelManager.isRest)
            return;

        // Sideways speed is cleared first so the ship's incoming speed does not cancel the push. A
        // wall at positive x pushes with -200; at zero or negative x, with +200.
        GameManager.Instance.player.rigidbody.velocity = new Vector2(0, GameManager.Instance.player.rigidbody.velocity.y);
        GameManager.Instance.player.rigidbody.AddForce(new Vector2(transform.position.x > 0 ? -CounteractionForce : CounteractionForce, 0));
    }


    public void ShowLaser(Color _color)
    {
        // Each laser grows to Y scale 100 and X scale 1 and takes the given RGB with the prefab's
        // own alpha. It fades out over laserTime, and laserList holds it only until the fade ends
        // and it is destroyed.
        Transform laser = Instantiate(Resources.Load<GameObject>(Config.Prefab.SideLaser), transform).transform;
        laser.transform.localPosition = new Vector3(-1, 0, 0);
        laser.transform.DOScaleY(100, laserTime);
        laser.transform.DOScaleX(1, laserTime);
        laserList.Add(laser.GetComponent<SpriteRenderer>());
        laser.GetComponent<SpriteRenderer>().color = new Color(_color.r, _color.g, _color.b, laser.GetComponent<SpriteRenderer>().color.a);
        laser.GetComponent<SpriteRenderer>().DOFade(0, laserTime).onComplete = () =>
       {
           laserList.Remove(laser.GetComponent<SpriteRenderer>());
           Destroy(laser.gameObject);
       };
       
    }
}

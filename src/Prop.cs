/*
 * A pickup that applies its effect to GameManager or the ship when the Player-tagged object
 * touches it, then destroys itself. With adsorbent set, it first slides toward the ship once
 * within adsorbentDistance.
 */
using DG.Tweening;
using UnityEngine;

public class Prop : MonoBehaviour
{
    [Header("自动吸附")] public bool adsorbent;
    private bool adsorbented;
    [Header("道具类型")] public PropType propype = PropType.HP;
    [Header("吸附距离")] public float adsorbentDistance = 3;

    void Start()
    {
    }

    void Update()
    {
        // Moves once, to where the ship is at that moment, over 0.2 s; adsorbented keeps the move
        // from restarting.
        if (adsorbent && Vector2.Distance(transform.position, GameManager.Instance.player.transform.position) <=
            adsorbentDistance && !adsorbented)
        {
            adsorbented = true;
            transform.DOMove(GameManager.Instance.player.transform.position, 0.2f);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == Config.Tag.Player)
        {
            TriggerEnter();
        }
    }

    void TriggerEnter()
    {
        switch (propype)
        {
            case PropType.Gold:
                // Each gold pickup adds 5 and starts the collect effect from this position.
                GameManager.Instance.Gold += 5;
                UIManager.Instance.GetUI<GameUI>(Config.UIPrefab.GameUI).CollectGold(transform.position, true);
                break;
            case PropType.HP:
                if (GameManager.Instance.Hp < GameManager.Instance.maxHp)
                {
                    GameManager.Instance.Hp++;
                }
                else
                {
                    // At full Hp the pickup returns before Destroy, so it stays in the scene.
                    return;
                }

                break;
            case PropType.Energy:
                GameManager.Instance.Energy++;
                break;
            case PropType.Shield:
                GameManager.Instance.player.SetShield(true);
                break;
            case PropType.Light:
                GameManager.Instance.player.SetHeadLights(true);
                break;
        }
        Destroy(gameObject);
    }
}

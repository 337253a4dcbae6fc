/*
 * Runs one of three reward chests that share coin pools through GameManager.Instance.levelManager.
 * A gold-coin chest adds its coins to the hp and shield chests' pools when the player touches it,
 * and animates coins flying to their icons. The hp and shield chests show a rewarded video and pay
 * out their pool only when an ad approval event arrives for a video this chest requested. Start
 * sets each chest's look and collider, Update drives the video cooldown countdown, and
 * SetLidMoveState opens or closes a chest while starting or stopping the LidMove bobbing
 * coroutine. After one video chest pays out, it closes the other one through levelRest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 宝箱
/// </summary>
public class TreasureBox : MonoBehaviour
{
    /// <summary>
    /// Selects both reward and look: goldCoin pays coins on touch, while hp and shield need a
    /// rewarded video.
    /// </summary>
    public enum TreasureBoxType
    {
        goldCoin,
        hp,
        shield
    }

    /// <summary>
    /// Set this before Start runs, because Start chooses the logo sprite, light colour, sorting
    /// range and collider state from it.
    /// </summary>
    public TreasureBoxType treasureBoxType;

    /// <summary>
    /// 箱盖transform
    /// </summary>
    [SerializeField] private Transform[] lidArr;

    /// <summary>
    /// 背景图
    /// </summary>
    [SerializeField] private GameObject bg;

    /// <summary>
    /// reward logo
    /// </summary>
    [SerializeField] private GameObject logo;

    /// <summary>
    /// 箱子发光特效
    /// </summary>
    [SerializeField] private SpriteRenderer light;

    /// <summary>
    /// 金币Icon
    /// </summary>
    public SpriteRenderer icon;

    /// <summary>
    /// 生命Icon
    /// </summary>
    [SerializeField] private GameObject iconHp;

    /// <summary>
    /// 护盾Icon
    /// </summary>
    [SerializeField] private GameObject iconShield;
    
    /// <summary>
    /// 金币数量文本
    /// </summary>
    [SerializeField] private TextMesh iconText;
    
    /// <summary>
    /// 发光特效mask
    /// </summary>
    [SerializeField] private Transform lightMask;

    /// <summary>
    /// 开箱冷却计时
    /// </summary>
    public TextMesh countDown;

    /// <summary>
    /// Not shown in the Inspector. GoldCoin and the reward callback use it to reach the sibling hp
    /// and shield chests through GetTreasureBox.
    /// </summary>
    [HideInInspector] public LevelRest levelRest;
    
    /// <summary>
    /// 箱盖上下移动的目标位置
    /// </summary>
    private Vector2[] lidPosArr = new Vector2[]
    {
        new Vector2(-0.6f, 0.6f),
        new Vector2(0.6f, 0.6f),
        new Vector2(-0.6f, -0.6f),
        new Vector2(0.6f, -0.6f)
    };

    /// <summary>
    /// 箱盖初始局部坐标
    /// </summary>
    private Vector2[] lidInitPosArr = new Vector2[4];
    
    /// <summary>
    /// 缓动
    /// </summary>
    private Tweener[] tweenerArr = new Tweener[4];
    
    /// <summary>
    /// 缓动
    /// </summary>
    private Tween[] tweens = new Tween[4];

    /// <summary>
    /// 箱盖是否打开
    /// </summary>
    private bool boxOpen = true;

    /// <summary>
    /// 金币箱子加金币数
    /// </summary>
    public int goldCoinCount = 20;
    
    /// <summary>
    /// 金币箱子最大数量
    /// </summary>
    private int goldCoinMax = 100;

    /// <summary>
    /// 冷却计时
    /// </summary>
    double time;

    /// <summary>
    /// 箱盖移动协程
    /// </summary>
    private Coroutine lidMove;

    /// <summary>
    /// 是否在等待自己请求的激励视频
    /// </summary>
    private bool rewardAsked;

    private void Start()
    {
        // Ad events are routed to this object by its name; a chest acts only on the ad it asked for.
        AppLovin.SetUnityAdListener(gameObject.name);

        // Any Inspector value is overridden here: gold chests start with 20 coins and video chests
        // with 0. Video chests display the level manager's pools rather than this count.
        goldCoinCount = treasureBoxType == TreasureBoxType.goldCoin ? 20 : 0;
        Refresh();

        for (int i = 0; i < 4; i++)
        {
            // Records each lid's closed position, so that both LidMove and the closing branch of
            // SetLidMoveState can return the lid to it. lidArr needs at least four entries.
            lidInitPosArr[i] = lidArr[i].transform.localPosition;
        }

        // The light's sortingOrder equals its mask's front order and sits one above the back
        // order, giving gold 0–1, hp 1–2 and shield 2–3. This way each mask covers only its own
        // chest's light.
        if (treasureBoxType == TreasureBoxType.goldCoin)
        {
            logo.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Images/Unit/free");
            light.color = new Color(0, 1, 0);
            light.sortingOrder = 1;
            lightMask.GetComponent<SpriteMask>().frontSortingOrder = 1;
            lightMask.GetComponent<SpriteMask>().backSortingOrder = 0;
        }
        else if (treasureBoxType == TreasureBoxType.hp)
        {
            logo.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Images/Unit/体验视频");
            light.color = new Color(0, 0, 1);
            // Video chests start with their collider off, so the player can't trigger them until
            // SetLidMoveState(true) enables it.
            GetComponent<Collider2D>().enabled = false;
            light.sortingOrder = 2;
            lightMask.GetComponent<SpriteMask>().frontSortingOrder = 2;
            lightMask.GetComponent<SpriteMask>().backSortingOrder = 1;
        }
        else if (treasureBoxType == TreasureBoxType.shield)
        {
            logo.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Images/Unit/体验视频");
            light.color = new Color(1, 0.5f, 0);
            GetComponent<Collider2D>().enabled = false;
            light.sortingOrder = 3;
            lightMask.GetComponent<SpriteMask>().frontSortingOrder = 3;
            lightMask.GetComponent<SpriteMask>().backSortingOrder = 2;
        }
    }
    
    /// <summary>
    /// Gold chests have no cooldown. For the others, elapsed seconds since the last reward video
    /// are compared with the span held by SDKManager. Example: span 30 and 12.7 s elapsed give a
    /// countdown of 30 - 12 = 18.
    /// </summary>
    private void Update()
    {
        if (treasureBoxType != TreasureBoxType.goldCoin)
        {
            // time is also read by SetLidMoveState. Before the first Update it is 0, so an earlier
            // SetLidMoveState(true) counts as inside the cooldown whenever the span is positive.
            time = (System.DateTime.Now - SDKManager.Instance.lastRewardPlayTime).TotalSeconds;
            if (time < SDKManager.Instance.lastRewardPlaySpan)
            {
                if (!countDown.gameObject.activeSelf)
                {
                    countDown.gameObject.SetActive(true);
                }
                countDown.text = (SDKManager.Instance.lastRewardPlaySpan - (int)time).ToString();
            }
            else if (countDown.gameObject.activeSelf)
            {
                // The cooldown is over: the chest reopens and the countdown hides.
                SetLidMoveState(true);
            }
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Only the gold chest's count is reset here. Video chests just redisplay their shared
        // pool.
        if (treasureBoxType == TreasureBoxType.goldCoin)
        {
            goldCoinCount = 20;
        }

        Refresh();
    }
    
    /// <summary>
    /// 广告事件回调
    /// </summary>
    /// <param name="ev"></param>
    private void onAppLovinEventReceived(string ev)
    {
        // Only a reward approval for this chest's own ad grants anything; other ad events are ignored.
        if (ev.Contains("REWARDAPPROVEDINFO") && rewardAsked)
        {
            // Cleared before paying out, so a repeated approval event pays out only once per
            // request.
            rewardAsked = false;
            if (treasureBoxType == TreasureBoxType.hp)     // hp
            {
                // Grants one hp plus the hp pool, and sends coins toward the UI. The pool is then
                // emptied so that Refresh shows 0.
                GameManager.Instance.Hp += 1;
                GameManager.Instance.Gold += GameManager.Instance.levelManager.goldCoinHp;

                UIManager.Instance.GetUI<GameUI>(Config.UIPrefab.GameUI).CollectGold(transform.position, true);
                
                GameManager.Instance.levelManager.goldCoinHp =  0;
                Refresh();

                SDKManager.Instance.yomobSDK.rewardVideoShowCallback();
                
                GameManager.Instance.player.ResetPosition();
                // This chest was already closed by the trigger. Closing the shield chest too keeps
                // both video chests unusable until they are reopened.
                levelRest.GetTreasureBox(TreasureBoxType.shield).GetComponent<TreasureBox>().SetLidMoveState(false);
            }
            else if(treasureBoxType == TreasureBoxType.shield)// 盾
            {
                GameManager.Instance.player.SetShield(true);
                // Mirrors the hp branch: a shield plus the shield pool, after which the pool is
                // emptied and the hp chest is closed.
                GameManager.Instance.Gold += GameManager.Instance.levelManager.goldCoinShield;
                
                UIManager.Instance.GetUI<GameUI>(Config.UIPrefab.GameUI).CollectGold(transform.position, true);
                
                GameManager.Instance.levelManager.goldCoinShield = 0;
                Refresh();

                SDKManager.Instance.yomobSDK.rewardVideoShowCallback();
                
                GameManager.Instance.player.ResetPosition();
                levelRest.GetTreasureBox(TreasureBoxType.hp).GetComponent<TreasureBox>().SetLidMoveState(false);
            }
        }
    }

    /// <summary>
    /// 设置箱盖移动状态
    /// </summary>
    /// <param name="_enable"></param>
    public void SetLidMoveState(bool _enable)
    {
        // Opening fades bg in over 0.5 s, raises lightMask to y 4.5, shows the logo and icons,
        // enables the collider and starts LidMove. Closing lowers the mask to 1.5, hides all of
        // these, stops LidMove and eases each lid back to its closed position.
        if(_enable)
        {
            if (treasureBoxType != TreasureBoxType.goldCoin)
            {
                // While the cooldown is still running, only the timer is shown and the chest stays
                // closed. Update calls this method again when the time is up.
                if (time < SDKManager.Instance.lastRewardPlaySpan)
                {
                    countDown.gameObject.SetActive(true);
                    return;
                }
                // Hiding the countdown only when the cooldown is over is what stops Update from
                // calling this method again.
                countDown.gameObject.SetActive(false);
            }
            bg.SetActive(true);
            // Alpha is zeroed before the fade so bg always fades in from transparent.
            bg.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            bg.GetComponent<SpriteRenderer>().DOFade(1, 0.5f);
        }
        lightMask.DOLocalMoveY(_enable ? 4.5f : 1.5f, 2f);
        logo.SetActive(_enable);
        // Setting boxOpen to false ends LidMove's loop at its next check. The coroutine is also
        // stopped directly when closing.
        boxOpen = _enable;
        icon.gameObject.SetActive(_enable);
        iconHp.SetActive(treasureBoxType == TreasureBoxType.hp && _enable);
        iconShield.SetActive(treasureBoxType == TreasureBoxType.shield && _enable);
        iconText.gameObject.SetActive(_enable);
        light.gameObject.SetActive(_enable);

        GetComponent<Collider2D>().enabled = _enable;
        
        if (_enable)
        {
            // lidMove keeps the handle so the closing branch can stop this coroutine.
            lidMove = StartCoroutine(LidMove());
        }
        else
        {
            // The handle is null if the chest has never been opened, for example a video chest
            // closed before any open.
            if (lidMove != null)
            {
                StopCoroutine(lidMove);
            }

            for (int i = 0; i < 4; i++)
            {
                // Each lid's bobbing tween is killed first, so it can't keep moving the lid
                // against the closing tween.
                tweens[i]?.Kill();
                tweens[i] = lidArr[i].DOLocalMove(lidInitPosArr[i], 1).SetEase(Ease.OutCirc).SetAutoKill(false);
            }
            // bg fades out over 0.5 s and is disabled only after the last lid's closing tween has
            // finished.
            tweens[lidArr.Length - 1].onComplete += () =>
            {
                bg.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).onComplete += () =>
                {
                    bg.SetActive(false);
                };
            };
        }
        
    }

    /// <summary>
    /// 箱盖上下移动
    /// </summary>
    /// <returns></returns>
    private IEnumerator LidMove()
    {
        // Each cycle takes 2 s: the lids open for 1 s, then close for 1 s. The tweens are not
        // auto-killed, so each one is killed when the next one takes its place.
        while (boxOpen)
        {
            for (int i = 0; i < 4; i++)
            {
                tweens[i]?.Kill();
                tweens[i] = lidArr[i].DOLocalMove(lidPosArr[i], 1).SetEase(Ease.OutCirc).SetAutoKill(false);
            }
            yield return new WaitForSeconds(1);
            for (int i = 0; i < 4; i++)
            {
                tweens[i]?.Kill();
                tweens[i] = lidArr[i].DOLocalMove(lidInitPosArr[i], 1).SetEase(Ease.OutCirc).SetAutoKill(false);
            }
            yield return new WaitForSeconds(1);
        }
    }
    
    /// <summary>
    /// 获得金币
    /// </summary>
    /// <param name="collision"></param>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == Config.Tag.Player)
        {
            // Only the Player tag reacts. An emptied gold chest, whose count is 0 after GoldCoin,
            // ignores further touches.
            if (treasureBoxType == TreasureBoxType.goldCoin && goldCoinCount <= 0)
            {
                return;
            }
            for (int i = 0; i < 4; i++)
            {
                lidArr[i].DOLocalMove(lidPosArr[i], 1).SetEase(Ease.OutCirc);
            }

            if (treasureBoxType == TreasureBoxType.goldCoin)
            {
                GoldCoin();
            }
            else
            {
                // True only if an incentivized ad is ready at the time of the request. The ad
                // event handler pays out only while this flag is set.
                rewardAsked = AppLovin.IsIncentInterstitialReady();
                if (treasureBoxType == TreasureBoxType.hp)
                {
                    SDKManager.Instance.applovinSDK.ShowRewardAds();
                }
                else if (treasureBoxType == TreasureBoxType.shield)
                {
                    SDKManager.Instance.applovinSDK.ShowRewardAds();
                }
                
            }
            // The chest closes immediately. For video chests the reward arrives later, through the
            // ad event.
            SetLidMoveState(false);

            light.gameObject.SetActive(false);
            logo.SetActive(false);
            icon.gameObject.SetActive(false);
            iconHp.SetActive(false);
            iconShield.SetActive(false);
            iconText.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// 金币动画
    /// </summary>
    private void GoldCoin()
    {
        // Range(0,100) yields an integer from 0 to 99, so 21 of its 100 values pass this test.
        if(UnityEngine.Random.Range(0,100) <= 20)   // 约20%增加一点生命
        {
            GameManager.Instance.Hp += 1;
        }
        // 金币飞到生命整的路径
        Vector2 hpPos = levelRest.GetTreasureBox(TreasureBoxType.hp).GetComponent<TreasureBox>().icon.transform.position;
        // The path arcs through a point halfway across in x and 2.5 above this chest, then ends at
        // the hp chest's icon. Example: chest x 0 and icon x 4 give the point (2, y + 2.5).
        Vector3[] heartPath = new Vector3[]
        {
            new Vector3((transform.position.x + hpPos.x)/2,transform.position.y + 2.5f, 0),
            hpPos
        };
        // The flying coin is a copy of this chest's icon, parented to it. It follows the 2 s path,
        // fades over 0.5 s and then destroys itself.
        GameObject goldCoinHp = Instantiate(icon.gameObject, transform);
        // Pools are capped at goldCoinMax. Example: a pool of 90 plus 20 gives Min(110, 100) =
        // 100.
        GameManager.Instance.levelManager.goldCoinHp = Mathf.Min(GameManager.Instance.levelManager.goldCoinHp + goldCoinCount, goldCoinMax);
        // The target chest's text shows the new pool total as soon as the coin leaves, before it
        // arrives.
        levelRest.GetTreasureBox(TreasureBoxType.hp).GetComponent<TreasureBox>().Init();
        levelRest.GetTreasureBox(TreasureBoxType.hp).GetComponent<TreasureBox>().Refresh();
        goldCoinHp.transform.DOPath(heartPath, 2, PathType.CatmullRom, PathMode.Full3D, 10).onComplete += () =>
        {
            goldCoinHp.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).onComplete += () =>
            {
                Destroy(goldCoinHp);
            };
        };

        // 金币飞到护盾整的路径
        Vector2 shieldPos = levelRest.GetTreasureBox(TreasureBoxType.shield).GetComponent<TreasureBox>().icon.transform.position;
        Vector3[] shieldPath = new Vector3[]
        {
            new Vector3((transform.position.x + shieldPos.x) / 2, transform.position.y + 2.5f, 0),
            shieldPos
        };
        GameObject goldCoinShield = Instantiate(icon.gameObject, transform);
        // Same cap as for the hp pool, applied to the shield pool.
        GameManager.Instance.levelManager.goldCoinShield = Mathf.Min(GameManager.Instance.levelManager.goldCoinShield + goldCoinCount, goldCoinMax);
        levelRest.GetTreasureBox(TreasureBoxType.shield).GetComponent<TreasureBox>().Init();
        levelRest.GetTreasureBox(TreasureBoxType.shield).GetComponent<TreasureBox>().Refresh();
        goldCoinShield.transform.DOPath(shieldPath, 2, PathType.CatmullRom, PathMode.Sidescroller2D, 10).onComplete += () =>
        {
            goldCoinShield.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).onComplete += () =>
            {
                Destroy(goldCoinShield);
            };
        };

        // Zeroing the count makes OnTriggerEnter2D's early return skip later touches until Init
        // resets it to 20.
        goldCoinCount = 0;
        Refresh();
    }
    
    /// <summary>
    /// 刷新显示的金币数量
    /// </summary>
    public void Refresh()
    {
        // Gold chests show their own count. Video chests show the shared pool in levelManager,
        // which GoldCoin raises and the reward callback empties.
        if (treasureBoxType == TreasureBoxType.goldCoin)
        {
            iconText.text = goldCoinCount.ToString();
        }
        else if(treasureBoxType == TreasureBoxType.hp)
        {
            iconText.text = GameManager.Instance.levelManager.goldCoinHp.ToString();
        }
        else if(treasureBoxType == TreasureBoxType.shield)
        {
            iconText.text = GameManager.Instance.levelManager.goldCoinShield.ToString();
        }
    }
    
    /// <summary>
    /// 刷新显示的金币数量
    /// </summary>
    private IEnumerator Refresh_ie()
    {
        // Fades iconText's alpha at 2 per second, so about 0.5 s from full to empty. It then sets
        // the gold count and fades the text back in, one step per frame.
        while (iconText.color.a > 0)
        {
            iconText.color -= new Color(0, 0, 0, Time.deltaTime * 2);
            yield return new WaitForEndOfFrame();
        }
        iconText.text = goldCoinCount.ToString();
        while (iconText.color.a < 1)
        {
            iconText.color += new Color(0, 0, 0, Time.deltaTime * 2);
            yield return new WaitForEndOfFrame();
        }
    }
}

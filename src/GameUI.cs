/*
 * In-game HUD that shows gold, health and energy, and wires the pause, retry, rotate,
 * invincibility, reset and share controls to the game and SDK singletons. Awake looks up children
 * by name; Start hooks the two buttons and starts endless spin tweens, and OnDestroy unhooks the
 * buttons. Refresh has to be called after gold, hp or energy change, since nothing here polls
 * them. Retry resets the game and level, then shows an interstitial ad if enough time has passed
 * since the last one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameUI : BaseUI
{
    Button btnAgain;
    Button btnPause;
    GameObject hideUI;

    public Text gold;

    public Image hpImage;
    public Image energyImage;

    public Toggle togInvincible;

    [SerializeField]
    private GameObject obj_gold;
    [SerializeField]
    private GameObject objShare;

    List<GameObject> hpArr = new List<GameObject>();

    // Use this for initialization
    void Awake()
    {
        hideUI = transform.Find("hideUI").gameObject;
        btnAgain = hideUI.transform.Find("btnAgain").GetComponent<Button>();
        btnPause = transform.Find("btnPause").GetComponent<Button>();
    }

    void Start()
    {
        // The retry panel starts hidden and only appears through ShowHideUI.
        hideUI.SetActive(false);
        btnAgain.onClick.AddListener(OnClickAgain);
        btnPause.onClick.AddListener(OnClickPause);
        // The two rings spin in opposite directions, one full turn every ten seconds, with a
        // linear ease and endless loops so there is no pause between turns.
        btnPause.transform.Find("side").DORotate(new Vector3(0, 0, 360), 10, RotateMode.FastBeyond360).SetLoops(-1).SetEase(Ease.Linear);
        btnPause.transform.Find("outSide").DORotate(new Vector3(0, 0, -360), 10, RotateMode.FastBeyond360).SetLoops(-1).SetEase(Ease.Linear);
    }

    private void OnEnable()
    {
        // With no stored share date, the share button keeps its current state. Otherwise it shows
        // only when more than 24 hours have passed: 25 hours shows it and 23 hides it. The stored
        // string is parsed with the current culture.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString(Config.Mission.LastShareDate)))
        {
            objShare.SetActive((DateTime.Now - Convert.ToDateTime(PlayerPrefs.GetString(Config.Mission.LastShareDate))).TotalHours > 24);
        }
    }

    private void OnDestroy()
    {
        btnAgain.onClick.RemoveListener(OnClickAgain);
        btnPause.onClick.RemoveListener(OnClickPause);
    }

    public void ShowHideUI(bool _show = true)
    {
        hideUI.SetActive(_show);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClickAgain()
    {
        GameManager.Instance.PlayAgain();
        ShowHideUI(false);
        GameManager.Instance.Hp = GameManager.Instance.maxHp;
        GameManager.Instance.levelManager.ResetLevel();
        ShowInterstitialWhenDue();
    }

    void ShowInterstitialWhenDue()
    {
        // The ad is skipped while the time since the last one is under the span; for example, with
        // a span of 60 and the last ad 45 seconds ago, this returns early.
        if ((DateTime.Now - SDKManager.Instance.lastAdvertisingPlayTime).TotalSeconds < SDKManager.Instance.lastAdvertisingPlaySpan)
        {
            return;
        }
        SDKManager.Instance.applovinSDK.ShowInterstitialAds();
    }

    public void OnClickPause()
    {
        UIManager.Instance.OpenUI(Config.UIPrefab.SettingUI);
        StartCoroutine(OnClickPauseAnimation());
    }

    IEnumerator OnClickPauseAnimation()
    {
        // Each ring swells to 1.1 over half a second and then shrinks back; the outer ring starts
        // 0.1 seconds later, so the pulse is staggered.
        btnPause.transform.Find("side").DOScale(new Vector3(1.1f, 1.1f, 1f), 0.5f).onComplete = delegate 
         {
             btnPause.transform.Find("side").DOScale(Vector3.one, 0.5f);
         };
        yield return new WaitForSeconds(0.1f);
        btnPause.transform.Find("outSide").DOScale(new Vector3(1.1f, 1.1f, 1f), 0.5f).onComplete = delegate 
         {
             btnPause.transform.Find("outSide").DOScale(Vector3.one, 0.5f);
         };
    }

    public void Refresh()
    {
        gold.DOText(GameManager.Instance.Gold.ToString(), 0.2f);

        // The cast makes this a float division, so 1 hp out of 3 fills a third rather than
        // nothing.
        hpImage.DOFillAmount(GameManager.Instance.Hp / (float) GameManager.Instance.maxHp, 0.2f);

        energyImage.DOFillAmount(GameManager.Instance.Energy / GameManager.Instance.maxEnergy, 0.2f);
    }

    public void OnClickRotate()
    {
        GameManager.Instance.player.RotateSelf();
    }

    /// <summary>
    /// 金币特效
    /// </summary>
    /// <param name="_pos">起始坐标</param>
    /// <param name="_worldSpace">是否是世界坐标</param>
    public void CollectGold(Vector2 _pos, bool _worldSpace = true)
    {
        Vector3 pos;
        if (_worldSpace)
        {
            // The world point is converted to screen pixels so the coin starts where that point
            // appears on screen.
            pos = Camera.main.WorldToScreenPoint(_pos);
        }
        else
        {
            pos = _pos;
        }
        GameObject go = Instantiate(obj_gold, transform);
        go.transform.position = pos;
        go.SetActive(true);
        // DOTween kills a finished tween by default, so onKill destroys the clone both when it
        // reaches the template's position and if the tween is killed early.
        go.transform.DOMove(obj_gold.transform.position, 1).onKill = delegate
        {
            Destroy(go);
        };
    }

    /// <summary>
    /// 是否无敌
    /// </summary>
    public void OnClickInvincible()
    {
        GameManager.Instance.player.SetInvincible(togInvincible.isOn);
    }

    public void OnClickResetPosition()
    {
        GameManager.Instance.player.ResetPosition();
    }

    public void OnClickShare()
    {
        SDKManager.Instance.Share();
    }
}

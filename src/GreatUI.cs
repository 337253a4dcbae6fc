/*
 * Rating prompt: one star tap fades in that many stars, then closes the panel for three or fewer
 * stars or shows the rate and decline buttons for more. Rating opens the channel's store page and
 * arms a reward. If the app resumes more than ten seconds later with the fifth star object active,
 * the reward pays 100 gold; any other resume closes the panel. The game state is set false while
 * the panel is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GreatUI : BaseUI {

    [SerializeField]
    Image[] img_star;

    [SerializeField]
    GameObject bt_great;

    [SerializeField]
    GameObject bt_no;

    /// <summary>
    /// Set by the first star tap and never cleared here, so only one rating can be given per panel
    /// instance.
    /// </summary>
    bool clicked = false;
    bool reward = false;
    System.DateTime pauseTime = System.DateTime.MinValue;

    private void Start () {
        
    }

    private void Update () {
		
	}

    private void OnEnable () {
        GameManager.Instance.SetGameState (false);
    }

    private void OnDisable () {
        GameManager.Instance.SetGameState (true);
    }

    public void OnClickGreat () {
        reward = true;
        string _url = string.Empty;
        switch (SDKManager.Instance.tdSDK._channel) {
            case TDSDK._Channel.GooglePlay: _url = "https://play.google.com/store/apps/details?id=com.PELRIDOR.JumpBall"; break;
            case TDSDK._Channel.TapTap: _url = "https://www.taptap.com/app/135992"; break;
        }
        Application.OpenURL (_url);
        PlayerPrefs.SetInt (Config.PlayerPrefs.IsGread, 1);
    }

    public void OnClickNo () {
        // Stores only the day of the month, 1 to 31.
        PlayerPrefs.SetInt (Config.PlayerPrefs.LastGreadDay, System.DateTime.Now.Day);
        Hide ();
    }

    public void OnClickStar (int _index) {
        if (clicked) {
            return;
        }
        clicked = true;
        StartCoroutine (StarAnimation(_index));

    }

    void OnApplicationPause (bool pause) {
        if (pause) {
            pauseTime = System.DateTime.Now;
        }
        else {
            // Example: coming back after 12 s with the reward armed passes this test. Coming back
            // after 5 s, or without having tapped rate, takes the else branch and hides the panel.
            if ((System.DateTime.Now - pauseTime).TotalSeconds > 10 && reward) {
                if (img_star[4].gameObject.activeSelf) {
                    for (int i = 0; i < 5; i++) {
                        UIManager.Instance.GetUI<GameUI> (Config.UIPrefab.GameUI).CollectGold (img_star[4].transform.position, false);
                    }
                    GameManager.Instance.Gold += 100;
                    StartCoroutine (Destroy_IE ());
                }
            }
            else {
                Hide ();
            }
        }
    }

    IEnumerator Destroy_IE () {
        yield return new WaitForSeconds (2f);
        Hide ();
    }

    /// <summary>
    /// Ignores both arguments: it always hides with no animation and destroys the panel.
    /// </summary>
    public override void Hide (UIHideAnimation _animation = UIHideAnimation.None, bool _destroy = false) {
        base.Hide (UIHideAnimation.None, true);
    }

    IEnumerator StarAnimation (int _index) {
        for (int i = 0; i < _index; i++) {
            img_star[i].DOFade (1, 0.5f);
            yield return new WaitForSeconds (0.2f);
        }
        if (_index <= 3) {
            yield return new WaitForSeconds (0.5f);
            PlayerPrefs.SetInt (Config.PlayerPrefs.IsGread, 1);
            Hide ();
        }
        else {
            bt_great.SetActive (true);
            bt_no.SetActive (true);
        }
    }
}

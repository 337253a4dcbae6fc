/*
 * Two-step tap tutorial. A left-half tap mirrors the mask and finger to the right half. A
 * following right-half tap hides them and asks whether to turn on the key assistant, or just
 * closes the tutorial if that dialog is already shown. Accepting saves the setting and activates
 * the scene's key assistant objects, and either answer closes the tutorial. A ring pulses at the
 * finger once a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelTeachUI : BaseUI {

    [SerializeField]
    Transform mask;

    [SerializeField]
    GameObject finger;

    Vector3 offset;

    GameObject instruct;

    bool clickLeft = false;
    bool clickRight = false;

    bool enable = true;

    private void Start () {
        instruct = finger.transform.Find ("pos").gameObject;
        instruct.transform.localScale = Vector3.zero;
        // The ring's offset from the finger is taken once, so the ring keeps following the finger
        // after the mirror or ChangePosition.
        offset = instruct.transform.position - finger.transform.position;
        StartCoroutine (Animation ());
    }

    private void Update () {
        if (Input.GetMouseButtonDown (0)) {
            if (Input.mousePosition.x < Screen.width / 2 && !clickLeft) {
                clickLeft = true;
                // Mirrors across the vertical centre line: with a width of 1080, x 200 becomes
                // 880.
                mask.position = new Vector3 (Screen.width - mask.position.x, mask.transform.position.y);
                finger.transform.position = new Vector3 (Screen.width - finger.transform.position.x, finger.transform.position.y);
                return;
            }
        }
        if (Input.GetMouseButtonDown (0)) {
            // A right-half tap counts only after the left-half one; before that, right taps do
            // nothing.
            if (Input.mousePosition.x > Screen.width / 2 && clickLeft && !clickRight) {
                clickRight = true;
                mask.gameObject.SetActive (false);
                finger.SetActive (false);
                if (!(UIManager.Instance.GetUI (Config.UIPrefab.AskUI) != null && UIManager.Instance.GetUI (Config.UIPrefab.AskUI).gameObject.activeSelf)) {
                    UIManager.Instance.OpenUI<AskUI> (Config.UIPrefab.AskUI , UIShowAnimation.None).Init("是否开启按键辅助模式");
                    UIManager.Instance.GetUI<AskUI> (Config.UIPrefab.AskUI).askEventNo += () => { Hide (); };
                    UIManager.Instance.GetUI<AskUI> (Config.UIPrefab.AskUI).askEventYes += () => {
                        PlayerPrefs.SetInt (Config.Setting.OpenKeyAssistant, 1);
                        foreach (var item in GameManager.Instance.gameScene.keyAssistant) {
                            item.SetActive (true);
                        }
                        Hide ();
                    };
                }
                else {
                    Hide ();
                }
            }
        }
    }

    IEnumerator Animation () {
        // Pulse loop that runs every second until this object is destroyed. Each fade ends back at
        // the start: zero scale and the ring's own colour.
        Image ring = instruct.GetComponent<Image> ();
        Color color = ring.color;
        while (true) {
            instruct.transform.position = finger.transform.position + offset;
            instruct.transform.DOScale (2, 1);
            ring.DOFade (0, 1).onComplete = () => {instruct.transform.localScale = Vector3.zero; ring.color = color; } ;
            yield return new WaitForSeconds (1f);
        }
    }

    public void ChangePosition (Vector3 _pos) {
        finger.transform.position = _pos;
    }

    /// <summary>
    /// Keeps the caller's arguments but defaults to destroying the tutorial when Hide is called
    /// without any, as both ask handlers do.
    /// </summary>
    public override void Hide (UIHideAnimation _animation = UIHideAnimation.None, bool _destroy = true) {
        base.Hide (_animation, _destroy);
    }
}

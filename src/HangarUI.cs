/*
 * Ship hangar carousel. Once input is released and the scroll has slowed, a scrollbar drag snaps
 * to the nearest ship. A short tween centres that ship, and its completion fills in the size,
 * hit-point icons and ownership panels. Ships grow as they near screen centre. An owned ship near
 * the centre can be tapped to become the saved selection, which refreshes the start screen and
 * closes the hangar. Unowned ships are bought with gold, except the reserved shipID, which the
 * rate reward unlocks. Ownership and selection live in PlayerPrefs keyed by ship index.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HangarUI : BaseUI {

    [SerializeField]
    ScrollRect scrollRect;

    [SerializeField]
    GameObject[] have;

    public GameObject[] shipArr;

    [SerializeField]
    Scrollbar scrollbar;

    float numberOfSteps;

    /// <summary>
    /// Index of the reserved ship whose price panel is never shown; OnApplicationPause unlocks it
    /// after the store-page reward.
    /// </summary>
    int shipID = 1;

    [SerializeField]
    Image[] img_hp;

    [SerializeField]
    Text[] text_size;

    [SerializeField]
    Text money;

    /// <summary>
    /// Set when a snap starts and cleared when it finishes or while a key or mouse button is held,
    /// so value changes during a snap don't start another.
    /// </summary>
    bool move = false;

    int selectShipIndex;

    int intervalMax = 200;
    int intervalMin = 100;

    /// <summary>
    /// Guards ShowItem while a scroll tween runs; it is cleared only in the tween's completion
    /// callback.
    /// </summary>
    bool showing = false;

    bool resetPosEnable = true;

    int currIndex = 0;

    System.DateTime greatTime = System.DateTime.MinValue;
    bool reward;
    private void Awake () {
        Init ();
    }

    private void Start () {

    }

    void Init () {
        // The saved selection is read first, so its frame is the highlighted one.
        selectShipIndex = PlayerPrefs.GetInt (Config.PlayerPrefs.SelectShipIndex);
        for (int i = 0; i < shipArr.Length; i++) {
            if (i == selectShipIndex) {
                shipArr[i].transform.Find ("frame").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Images/UI/Setting Rank/机场选机边框 1");
            }
            else {
                shipArr[i].transform.Find ("frame").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Images/UI/Setting Rank/机场选机边框");
            }
        }

        numberOfSteps = shipArr.Length;
        scrollbar.onValueChanged.AddListener (OnValueChange);
    }

    private void Update () {
        CheckShipScale ();
        if (Input.anyKey) {
            move = false;
        }
    }

    private void OnEnable () {
        selectShipIndex = PlayerPrefs.GetInt (Config.PlayerPrefs.SelectShipIndex);
        ShowItem (selectShipIndex);
        RefreshInfo ();
        RefreshMoney ();
        GameManager.Instance.SetGameState (false);
    }

    private void OnDisable () {
        GameManager.Instance.SetGameState (true);
    }

    void OnValueChange (float value) {
        if (!Input.anyKey) {
            if (Mathf.Abs (scrollRect.velocity.x) < 250 && !move) {
                for (int i = 0; i < shipArr.Length; i++) {
                    // Ship i sits at i/(n-1), and a value within half of 1/n snaps to it. Example
                    // with 5 ships: 0.5 is 0 from ship 2 (tolerance 0.1) and snaps. 0.4 is 0.1
                    // from ship 2 and 0.15 from ship 1, so nothing snaps.
                    if (Mathf.Abs (value - (1.0f / (shipArr.Length - 1 )) * i) < (1.0f / shipArr.Length) / 2) {
                        move = true;
                        ShowItem (i);
                        return;
                    }

                }
            }
        }

        // At either end ShowItem is called as well, with the first or the last ship.
        if (scrollbar.value <= 0) {
            ShowItem (0);
        }

        else if (scrollbar.value >= 1) {
            ShowItem (shipArr.Length - 1);
        }
    }

    void CheckShipScale () {
        for (int i = 0; i < shipArr.Length; i++) {
            // Example: a ship at the centre gets 1.5 and one 250 px off gets 1.0; anything farther
            // is clamped to 1 on the next line.
            float scale = 1.5f - Mathf.Abs (shipArr[i].transform.position.x - Screen.width / 2) / 500;
            scale = Mathf.Max (scale, 1);
            shipArr[i].transform.localScale = new Vector3 (scale, scale, scale);
        }
    }

    public void OnClickShip (int _index) {
        if (PlayerPrefs.GetInt (Config.PlayerPrefs.HaveShip + _index) == 0) {
            return;
        }
        OnSelectShip (_index);
    }

    void OpenResetPosEnable () {
        resetPosEnable = true;
    }

    void OnSelectShip (int _index, bool hide = true) {
        // Only a ship within 300 px of screen centre can be selected, so tapping a ship near the
        // edge does nothing.
        if (Mathf.Abs (shipArr[_index].transform.position.x - Screen.width / 2) < 300) {
            PlayerPrefs.SetInt (Config.PlayerPrefs.SelectShipIndex, Mathf.Abs (_index));
            OnChangeSelectShip ();
            if (hide) {
                Hide ();
            }
        }
    }

    void RefreshInfo () {
        // have[0] marks an owned ship, have[1] shows the gold price of an unowned ship, and
        // have[2] appears only for the unowned reserved ship.
        have[0].SetActive (PlayerPrefs.GetInt (Config.PlayerPrefs.HaveShip + currIndex) != 0);
        if (PlayerPrefs.GetInt (Config.PlayerPrefs.HaveShip + currIndex) != 0) {
            have[1].SetActive (false);
            have[2].SetActive (false);
        }
        else {
            if (currIndex == shipID) {
                have[1].SetActive (false);
                have[2].SetActive (true);
            }
            else {
                have[1].SetActive (true);
                have[1].transform.Find ("value").GetComponent<Text> ().text = GetCost (currIndex).ToString ();
                have[2].SetActive (false);
            }
        }
    }

    public void OnClickClose () {
        Hide ();
    }

    void OnChangeSelectShip () {
        (UIManager.Instance.GetUI (Config.UIPrefab.StartUI) as StartUI).RefreshShip ();
        if (Config.Game.BeginGame) {
            GameManager.Instance.levelManager.ResetLevel ();
        }
    }

    //滚动到某个Item
    void ShowItem (int _index) {
        if (showing) {
            return;
        }
        showing = true;
        currIndex = _index;
        // Index shipArr.Length means the far-right end; it scrolls to position 1.
        if (_index == shipArr.Length) {
            scrollRect.DOHorizontalNormalizedPos (1, 0.2f).onComplete = () => {
                showing = false;
                ShowInfo ();
            };
        }
        else {
            scrollRect.DOHorizontalNormalizedPos ((1.0f / (shipArr.Length - 1)) * _index, 0.2f).onComplete = () => {
                showing = false;
                ShowInfo ();
            };
        }
    }

    void ShowInfo () {
        move = false;
        ShipModel _model = Tools.GetShipInfo (currIndex);
        text_size[0].text = ((int)_model.Width).ToString ();
        text_size[1].text = ((int)_model.Height).ToString ();
        for (int i = 0; i < img_hp.Length; i++) {
            img_hp[i].gameObject.SetActive (false);
        }
        for (int i = 0; i < _model.MaxHp; i++) {
            if (i < img_hp.Length) {
                img_hp[i].gameObject.SetActive (true);
            }
        }
        RefreshInfo ();
    }

    public void OnClickGreat () {
        reward = true;
        Application.OpenURL ("https://play.google.com/store/apps/details?id=com.blackhole.game.InterstellarEscape");
    }

    void UnLock (int _index) {
        PlayerPrefs.SetInt (Config.PlayerPrefs.HaveShip + _index, 1);
    }

    void OnApplicationPause (bool pause) {
        if (pause) {
            greatTime = System.DateTime.Now;
        }
        else {
            // Pays only if the app was away more than ten seconds after OnClickGreat. The reward
            // stays armed, so later long pauses write the same flag again.
            if ((System.DateTime.Now - greatTime).TotalSeconds > 10 && reward) {
                PlayerPrefs.SetInt (Config.PlayerPrefs.HaveShip + shipID, 1);
                RefreshInfo ();
            }
        }
    }

    public void OnClickBuyShip () {
        // Example: 350 gold buys ship 5 (200) and leaves 150, but cannot buy ship 9 (500), which
        // shows a localized hint instead.
        if (GameManager.Instance.Gold >= GetCost(currIndex)) {
            GameManager.Instance.Gold -= GetCost(currIndex);
            PlayerPrefs.SetInt (Config.PlayerPrefs.HaveShip + currIndex, 1);
            RefreshInfo ();
            GameManager.Instance.RefreshMusicCount ();
            RefreshMoney ();
            GameManager.Instance.SaveData ();
        }
        else {
            UIManager.Instance.GetUI<HintUI> (Config.UIPrefab.HintUI).CreateHint (I2.Loc.LocalizationManager.GetTermTranslation ("金币不足"));
        }
    }

    public void RefreshMoney () {
        money.text = GameManager.Instance.Gold.ToString ();
    }

    public int GetCost (int _index) {
        // Price tiers by index: up to 7 costs 200, 8–10 cost 500, 11–13 cost 1000, 14–15 cost
        // 1500, 16–17 cost 3000, 18–19 cost 6000, and anything higher returns 0.
        if (_index <=7) {
            return 200;
        }else if (_index <= 10) {
            return 500;
        }
        else if (_index <= 13) {
            return 1000;
        }
        else if (_index <= 15) {
            return 1500;
        }
        else if (_index <= 17) {
            return 3000;
        }
        else if (_index <= 19) {
            return 6000;
        }
        return 0;
    }
}

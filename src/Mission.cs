/*
 * One row of the mission list. Init reads the row's stored progress index, shows the gold it pays
 * and its localization term from MissionUI, and enables the claim button once a counted mission
 * reaches its cap. Claiming disables the button and spawns six gold animations. It then adds the
 * amount shown in the row's text to the player's gold and updates the stored progress. Finally the
 * row fades out, is destroyed, and MissionUI rebuilds the list.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Mission : MonoBehaviour {
    public MissionType missionType;
    [SerializeField]
    Text messionText;
    [SerializeField]
    public Button btMession;
    [SerializeField]
    Text txtMoney;

    /// <summary>
    /// Must be assigned: the gold animations start from it, and its fade completion destroys the
    /// row.
    /// </summary>
    public RectTransform icon = null;

    void Start () {
        
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void Init () {
        btMession.interactable = false;

        // Example: stored index 1 shows 150 gold. Init enables the button only at 2; otherwise
        // only MissionUI.MissionSuccess enables it.
        if (missionType == MissionType.CrossLevelDontDeadType) {
            txtMoney.text = UIManager.Instance.GetUI<MissionUI> (Config.UIPrefab.MissionUI).GetMoney (missionType, PlayerPrefs.GetInt (Config.Mission.CrossLevelDontDeadTypeIndex)).ToString ();
            messionText.GetComponent<I2.Loc.Localize> ().Term = UIManager.Instance.GetUI<MissionUI> (Config.UIPrefab.MissionUI).crossLevelDontDeadType.ToString ();
            if (PlayerPrefs.GetInt (Config.Mission.CrossLevelDontDeadTypeIndex) == 2) {
                btMession.interactable = true;
            }
        }
        else if (missionType == MissionType.PlayerLevelType) {
            txtMoney.text = UIManager.Instance.GetUI<MissionUI> (Config.UIPrefab.MissionUI).GetMoney (missionType, PlayerPrefs.GetInt (Config.Mission.PlayerLevelTypeIndex)).ToString ();
            messionText.GetComponent<I2.Loc.Localize> ().Term = UIManager.Instance.GetUI<MissionUI> (Config.UIPrefab.MissionUI).playerLevelType.ToString ();
            if (PlayerPrefs.GetInt (Config.Mission.PlayerLevelTypeIndex) == 10) {
                btMession.interactable = true;
            }
        }
        else if (missionType == MissionType.RandomMissionType) {
            txtMoney.text = UIManager.Instance.GetUI<MissionUI> (Config.UIPrefab.MissionUI).GetMoney (missionType, 0).ToString ();
            messionText.GetComponent<I2.Loc.Localize> ().Term = UIManager.Instance.GetUI<MissionUI> (Config.UIPrefab.MissionUI).randomMissionType.ToString ();
        } else if (missionType == MissionType.ShareType) {
            txtMoney.text = UIManager.Instance.GetUI<MissionUI> (Config.UIPrefab.MissionUI).GetMoney (missionType, 0).ToString ();
            messionText.GetComponent<I2.Loc.Localize> ().Term = UIManager.Instance.GetUI<MissionUI> (Config.UIPrefab.MissionUI).shareType.ToString ();
        }
    }

    public void MissionSuccess () {
        if (missionType == MissionType.RandomMissionType) {
            PlayerPrefs.SetInt(Config.Mission.RandomMissionIndex , -1);
        }
        if (missionType == MissionType.ShareType) {
            // Refresh parses this back with Convert.ToDateTime and shows the share mission again
            // once more than 24 hours have passed.
            PlayerPrefs.SetString(Config.Mission.LastShareDate, System.DateTime.Now.ToString());
        }
        // A claim at the cap (2 or 10) is the last one: -1 retires the mission, as for the random one.
        if (missionType == MissionType.CrossLevelDontDeadType && PlayerPrefs.GetInt (Config.Mission.CrossLevelDontDeadTypeIndex) == 2) {
            PlayerPrefs.SetInt (Config.Mission.CrossLevelDontDeadTypeIndex, -1);
        }
        if (missionType == MissionType.PlayerLevelType && PlayerPrefs.GetInt (Config.Mission.PlayerLevelTypeIndex) == 10) {
            PlayerPrefs.SetInt (Config.Mission.PlayerLevelTypeIndex, -1);
        }
        // All fades start after 1 s and last 0.5 s; only the icon's fade completion destroys the
        // row and rebuilds the list.
        messionText.DOFade (0, 0.5f).SetDelay (1f);
        txtMoney.DOFade (0, 0.5f).SetDelay (1f);
        btMession.image.DOFade (0, 0.5f).SetDelay (1f);
        btMession.transform.Find ("Checkmark").GetComponent<Text> ().DOFade (0, 0.5f).SetDelay (1f);
        icon.GetComponent<Image>().DOFade(0, 0.5f).SetDelay(1f).onComplete = ()=>
        {
            Destroy (gameObject);
            UIManager.Instance.GetUI<MissionUI> (Config.UIPrefab.MissionUI).Refresh ();
        };
    }

    /// <summary>
    /// Called by MissionUI when the mission is completed during play.
    /// </summary>
    public void ButtonEnable () {
        btMession.interactable = true;
    }

    public void OnClickReceiveReward () {
        // A new ColorBlock leaves every colour except disabled at zero; with the multiplier at 1
        // the disabled button stays white.
        ColorBlock _cb = new ColorBlock ();
        _cb.disabledColor = Color.white;
        _cb.colorMultiplier = 1;
        btMession.colors = _cb;
        btMession.interactable = false;
        // The entry is removed at the claim so a Refresh that runs meanwhile won't destroy this row
        // before it pays.
        UIManager.Instance.GetUI<MissionUI> (Config.UIPrefab.MissionUI).dic_mission.Remove (missionType);
        StartCoroutine (ReceiveReward ());
    }

    IEnumerator ReceiveReward () {
        // Five animations 0.1 s apart plus one more, then a 0.5 s wait before the gold is added.
        for (int i = 0; i < 5; i++) {
            UIManager.Instance.GetUI<GameUI> (Config.UIPrefab.GameUI).CollectGold (icon.transform.position , false);
            yield return new WaitForSeconds (0.1f);
        }
        UIManager.Instance.GetUI<GameUI> (Config.UIPrefab.GameUI).CollectGold (icon.transform.position, false);
        yield return new WaitForSeconds (0.5f);
        // The amount is parsed from the displayed text, so txtMoney must hold the plain integer
        // set by Init. A row whose index advanced after Init still pays the older amount.
        GameManager.Instance.Gold += System.Convert.ToInt32 (txtMoney.text);
        MissionSuccess ();
    }
}

/*
 * Mission panel that owns one row per active mission and tracks progress in PlayerPrefs. Start
 * loads the stored indices into the four enum fields and rebuilds the rows 0.1 s later. The
 * MissionSuccess overloads are the completion entry points: they enable the row's claim button and
 * advance counted missions up to their caps. Mission rows call Refresh after a claim and read
 * their reward from GetMoney at Init. The game state is set false while the panel is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MissionUI : BaseUI {

    public CrossLevelDontDeadType crossLevelDontDeadType;
    public PlayerLevelType playerLevelType;
    public RandomMissionType randomMissionType;
    public ShareType shareType;

    [SerializeField]
    Transform content;

    bool opened = false;

    /// <summary>
    /// Maps each shown mission type to its row. A row removes its own entry when claimed, and
    /// Refresh replaces the whole map.
    /// </summary>
    public Dictionary<MissionType, GameObject> dic_mission = new Dictionary<MissionType, GameObject>();

    void Start () {
        crossLevelDontDeadType = (CrossLevelDontDeadType)PlayerPrefs.GetInt (Config.Mission.CrossLevelDontDeadTypeIndex);
        playerLevelType = (PlayerLevelType)PlayerPrefs.GetInt (Config.Mission.PlayerLevelTypeIndex);
        randomMissionType = (RandomMissionType)PlayerPrefs.GetInt (Config.Mission.RandomMissionIndex);
        shareType = (ShareType)PlayerPrefs.GetInt (Config.Mission.ShareTypeIndex);

        StartCoroutine (Refresh_IE ());
    }

    void OnEnable () {
        GameManager.Instance.SetGameState (false);
    }

    void OnDisable () {
        GameManager.Instance.SetGameState (true);
    }

    private void Update () {

    }

    IEnumerator Mission_IE (MissionType _missionType) {
        yield return null;
    }

    public void MissionSuccess (CrossLevelDontDeadType _crossLevelDontDeadType) {
        // Hides the panel when no row for this mission is shown, for example after a final claim
        // retired it with -1.
        if (!dic_mission.ContainsKey (MissionType.CrossLevelDontDeadType)) {
            Hide ();
            return;
        }
        // Progress stops at 2. Example: stored 1 becomes 2 and the button is enabled; at 2 nothing
        // changes until the claim writes -1. The row keeps the reward text from its Init, so it
        // pays for the old index.
        if (PlayerPrefs.GetInt (Config.Mission.CrossLevelDontDeadTypeIndex) < 2) {
            dic_mission[MissionType.CrossLevelDontDeadType].GetComponent<Mission> ().ButtonEnable ();
            PlayerPrefs.SetInt (Config.Mission.CrossLevelDontDeadTypeIndex, PlayerPrefs.GetInt (Config.Mission.CrossLevelDontDeadTypeIndex) + 1);
            crossLevelDontDeadType = (CrossLevelDontDeadType)PlayerPrefs.GetInt (Config.Mission.CrossLevelDontDeadTypeIndex);
            StartCoroutine (Mission_IE(MissionType.CrossLevelDontDeadType));
        }
    }

    public void MissionSuccess (PlayerLevelType _playerLevelType) {
        if (!dic_mission.ContainsKey (MissionType.PlayerLevelType)) {
            Hide ();
            return;
        }
        // Same as the cross-level overload, with a cap of 10.
        if (PlayerPrefs.GetInt (Config.Mission.PlayerLevelTypeIndex) < 10) {
            dic_mission[MissionType.PlayerLevelType].GetComponent<Mission> ().ButtonEnable ();
            PlayerPrefs.SetInt (Config.Mission.PlayerLevelTypeIndex, PlayerPrefs.GetInt (Config.Mission.PlayerLevelTypeIndex) + 1);
            playerLevelType = (PlayerLevelType)PlayerPrefs.GetInt (Config.Mission.PlayerLevelTypeIndex);
            StartCoroutine (Mission_IE(MissionType.PlayerLevelType));
        }
    }

    public void MissionSuccess (RandomMissionType _randomMissionType) {
        if (!dic_mission.ContainsKey (MissionType.RandomMissionType)) {
            Hide ();
            return;
        }
        // Random and share missions have no counter; completion only enables the claim.
        dic_mission[MissionType.RandomMissionType].GetComponent<Mission> ().ButtonEnable ();
        StartCoroutine (Mission_IE(MissionType.RandomMissionType));
    }

    public void MissionSuccess (ShareType _shareType) {
        if (!dic_mission.ContainsKey (MissionType.ShareType)) {
            Hide ();
            return;
        }
        dic_mission[MissionType.ShareType].GetComponent<Mission> ().ButtonEnable ();
        StartCoroutine (Mission_IE(MissionType.ShareType));
    }

    IEnumerator Refresh_IE () {
        yield return new WaitForSeconds (0.1f);
        Refresh ();
    }

    public void Refresh () {
        // Old rows are destroyed before the map is replaced. Entries whose object is already
        // destroyed compare equal to null and are skipped.
        if (dic_mission != null) {
            foreach (var item in dic_mission) {
                if (item.Value != null) {
                    Destroy (item.Value);
                }
            }

            dic_mission = new Dictionary<MissionType, GameObject> ();
        }

        // -1, written by a final claim, falls outside 0–2, so the row is not rebuilt.
        if (PlayerPrefs.GetInt (Config.Mission.CrossLevelDontDeadTypeIndex) >= 0 && PlayerPrefs.GetInt (Config.Mission.CrossLevelDontDeadTypeIndex) <= 2) {
            GameObject _mission = Instantiate (Resources.Load<GameObject> (Config.Prefab.missionItem), content);
            (_mission.transform as RectTransform).SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, (content.transform as RectTransform).rect.width);
            _mission.GetComponent<Mission> ().missionType = MissionType.CrossLevelDontDeadType;
            _mission.GetComponent<Mission> ().Init ();
            dic_mission.Add (MissionType.CrossLevelDontDeadType, _mission);
        }

        if (PlayerPrefs.GetInt (Config.Mission.PlayerLevelTypeIndex) >= 0 && PlayerPrefs.GetInt (Config.Mission.PlayerLevelTypeIndex) <= 10) {
            GameObject _mission = Instantiate (Resources.Load<GameObject> (Config.Prefab.missionItem), content);
            (_mission.transform as RectTransform).SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, (content.transform as RectTransform).rect.width);
            _mission.GetComponent<Mission> ().missionType = MissionType.PlayerLevelType;
            _mission.GetComponent<Mission> ().Init ();
            dic_mission.Add (MissionType.PlayerLevelType, _mission);
        }

        // Only index 0 shows the random mission; its claim stores -1.
        if (PlayerPrefs.GetInt (Config.Mission.RandomMissionIndex) >= 0 && PlayerPrefs.GetInt (Config.Mission.RandomMissionIndex) < 1) {
            GameObject _mission = Instantiate (Resources.Load<GameObject> (Config.Prefab.missionItem), content);
            (_mission.transform as RectTransform).SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, (content.transform as RectTransform).rect.width);
            _mission.GetComponent<Mission> ().missionType = MissionType.RandomMissionType;
            _mission.GetComponent<Mission> ().Init ();
            dic_mission.Add (MissionType.RandomMissionType, _mission);
        }

        // The share row returns once more than 24 hours have passed since the date saved at the
        // last share claim.
        if ((System.DateTime.Now - System.Convert.ToDateTime(PlayerPrefs.GetString(Config.Mission.LastShareDate))).TotalHours > 24) {
            GameObject _mission = Instantiate (Resources.Load<GameObject> (Config.Prefab.missionItem), content);
            (_mission.transform as RectTransform).SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, (content.transform as RectTransform).rect.width);
            _mission.GetComponent<Mission> ().missionType = MissionType.ShareType;
            _mission.GetComponent<Mission> ().Init ();
            dic_mission.Add (MissionType.ShareType, _mission);
        }

        // On the game's first open, the panel hides itself after its first rebuild; opened keeps
        // later refreshes from hiding it again.
        if (Config.Game.FirstOpen && !opened) {
            opened = true;
            UIManager.Instance.GetUI (Config.UIPrefab.MissionUI).Hide ();
        }
    }

    //关闭
    public void OnClickClose () {
        Hide ();
    }

    /// <summary>
    /// Counted missions pay 100 plus 50 per index step: index 0 pays 100, 2 pays 200 and 10 pays
    /// 600. Random pays 100, share pays 50 and any other type 0.
    /// </summary>
    public int GetMoney (MissionType _missionType, int _index) {
        if (_missionType == MissionType.CrossLevelDontDeadType) {
            return 100 + _index * 50;
        }
        if (_missionType == MissionType.PlayerLevelType) {
            return 100 + _index * 50;
        }
        if (_missionType == MissionType.RandomMissionType) {
            return 100;
        }
        if (_missionType == MissionType.ShareType) {
            return 50;
        }
        return 0;
    }
}

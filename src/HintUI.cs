using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HintUI : BaseUI {

    [SerializeField]
    Transform gird;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Adds a hint line under gird that waits one second, fades out over one second, and then
    /// destroys itself.
    /// </summary>
    public void CreateHint (string _hint) {
        GameObject _go = Instantiate (Resources.Load<GameObject> ("Prefab/hint"), gird);
        _go.GetComponent<Text> ().text = _hint;
        _go.GetComponent<Text> ().DOFade (0, 1).SetDelay (1f).onComplete = () => {Destroy (_go);};
    }
}

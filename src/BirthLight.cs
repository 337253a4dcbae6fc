/*
 * Runs a breathing-light pulse on a sprite. Birth fades the sprite out toward a blend of the
 * scene's current colour, fades it back in, then calls itself again. Show sets the flag that
 * decides the fade-in alpha and whether the object stays active after each pulse.
 */
using UnityEngine;
using DG.Tweening;

public class BirthLight : MonoBehaviour {
    [SerializeField] SpriteRenderer birthSprite;//需要呼吸灯的图片

    [HideInInspector]
    public bool show = false;
    [Tooltip("呼吸灯间隔")]
    public int birthInterval = 2;

    void Awake()
    {
        
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Birth()
    {
        Color color = GameManager.Instance.gameScene.GetCurrColor();
        Color toBlack = (color + birthSprite.color) / 2;
        toBlack = new Color(toBlack.r, toBlack.g, toBlack.b, 0);
        // birthInterval / 2 is integer division, so an interval of 2 gives 1 second per half, and
        // 3 also gives 1.
        birthSprite.DOColor(toBlack, birthInterval / 2).onComplete = delegate ()
        {
            color = new Color(color.r, color.g, color.b, show ? 1 : 0);
            birthSprite.DOColor(color, birthInterval / 2).onComplete = delegate ()
            {
                gameObject.SetActive(show);
                Birth();
            };
        };
    }

    public void Show(bool _show)
    {
        if (_show)
        {
            gameObject.SetActive(true);
        }
        show = _show;
        GetComponent<SpriteRenderer>().DOColor(_show ? new Color(1, 1, 1, 1f) : new Color(1, 1, 1, 0), 1);
    }
}

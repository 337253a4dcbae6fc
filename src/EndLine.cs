/*
 * Raises shipExit when an object tagged Player leaves this trigger while above the line, marking
 * the finish as crossed. Awake caches the collider and three line sprites, and level looks up the
 * parent's Level on every read.
 */
using UnityEngine;

public class EndLine : MonoBehaviour {

    public event Level.shipDelegate shipExit;

    Level level
    {
        get { return transform.parent.GetComponent<Level>(); }
    }
    BoxCollider2D boxCollider;
    Sprite resLineTop;
    Sprite resLineSide;
    Sprite resLineBottom;

    void Awake()
    {
        boxCollider = GetComponent<BoxCollider2D>();

        resLineTop = Resources.Load<Sprite>("Images/UI/终点冲刺/冲刺终点动画04");
        resLineSide = Resources.Load<Sprite>("Images/UI/终点冲刺/冲刺终点动画03");
        resLineBottom = Resources.Load<Sprite>("Images/UI/终点冲刺/冲刺终点动画02");
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerExit2D(Collider2D collision)
    {
        //飞机通过终点射线时过关。
        if (collision.tag == "Player")
        {
            // Exiting below the line's y fires nothing, so only an upward crossing counts.
            if (collision.gameObject.transform.position.y > transform.position.y)
                ShipCross();
        }
    }

    void ShipCross()
    {
        if(shipExit!=null)
        {
            shipExit();
        }
    }
}

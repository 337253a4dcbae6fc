/*
 * Keeps this object Config.SettingName.CameraDistance above the player and follows the player only
 * while the player moves upward, so it never drops back down.
 */
using UnityEngine;

public class CameraTarget : MonoBehaviour {
    float playerPosY;
    // Use this for initialization
    void Start () {
        transform.position = new Vector3(GameManager.Instance.player.transform.position.x,
                            GameManager.Instance.player.transform.position.y + Config.SettingName.CameraDistance,
                            0);
    }
	
	// Update is called once per frame
	void Update () {
        // playerPosY holds the previous frame's y. Frames where the player falls or stands still
        // leave the position unchanged.
        if (GameManager.Instance.player.transform.position.y > playerPosY)
            transform.position = new Vector3(GameManager.Instance.player.transform.position.x, 
                                GameManager.Instance.player.transform.position.y + Config.SettingName.CameraDistance,
                                0);
        playerPosY = GameManager.Instance.player.transform.position.y;
    }
}

/*
 * Keeps a running text log with the newest message on top, and each GUI pass draws the whole log
 * as one large red label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIManager : MonoBehaviour
{
    string info = string.Empty;

    void Start()
    {

    }
    void Update()
    {
    }
    /// <summary>
    /// 显示信息
    /// </summary>
    /// <param name="Msg"></param>
    public void ShowMsg(string Msg)
    {
        info = Msg + "\n\r" + info;
    }

    private void OnGUI()
    {
        GUIStyle fontStyle = new GUIStyle();
        fontStyle.fontSize = 40;
        fontStyle.normal.textColor = Color.red;//设置字体颜色
        GUILayout.Label(info, fontStyle);
    }
}

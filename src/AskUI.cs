/*
 * A yes/no prompt panel. Init sets the question text and callers subscribe to the yes or no event.
 * A click fires the matching handlers, drops every subscriber and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class AskUI : BaseUI
{
    [SerializeField]
    Text tip;

    public delegate void askDelegate();
    public event askDelegate askEventYes;
    public event askDelegate askEventNo;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickYes()
    {
        if (askEventYes != null)
        {
            askEventYes();
        }
        // Both events are cleared after either answer, so handlers added for one question never
        // fire on the next.
        askEventYes = null;
        askEventNo = null;
        Hide(UIHideAnimation.None);
    }

    public void OnClickNo()
    {
        if (askEventNo != null)
        {
            askEventNo();
        }
        askEventYes = null;
        askEventNo = null;

        Hide(UIHideAnimation.None);
    }

    public void Init(string _tip)
    {
        tip.text = _tip;
    }
}

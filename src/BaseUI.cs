/*
 * Base panel for the game's UI screens; it finds a child named root on Awake and animates that
 * child, not the panel itself. Show activates the object first and then tweens root in. Hide
 * tweens root out and only deactivates or destroys the object once the tween ends. A None argument
 * falls back to the panel's own showAnimation or hideAnimation setting, and destroying unregisters
 * the panel from UIManager before the object goes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

/// <summary>
/// 基础界面
/// </summary>
public class BaseUI : MonoBehaviour
{
    [HideInInspector]
    public Transform root;
    public UIShowAnimation showAnimation;
    public UIHideAnimation hideAnimation;

    private void Awake()
    {
        // Without a child called root, the animated branches of Show and Hide throw, because they
        // touch root directly.
        root = transform.Find("root");
    }

    /// <summary>
    /// 显示面板
    /// </summary>
    /// <param name="_animation"></param>
    public virtual void Show(UIShowAnimation _animation = UIShowAnimation.None)
    {
        gameObject.SetActive(true);

        if (_animation == UIShowAnimation.None)
        {
            _animation = showAnimation;
        }

        if (_animation == UIShowAnimation.LeftMoveToCenter)
        {
            // Screen sizes are ints, so this is integer arithmetic: on a 1080-wide screen root
            // starts at x = -1620, a width and a half left of the origin, and slides to the centre
            // at 540 in one second.
            root.position = new Vector3(-Screen.width * 3 / 2, Screen.height / 2);
            root.DOMove(new Vector3(Screen.width / 2, Screen.height / 2), 1);
        }
        else if (_animation == UIShowAnimation.RightMoveToCenter)
        {
            root.position = new Vector3(Screen.width * 3 / 2, Screen.height / 2);
            root.DOMove(new Vector3(Screen.width / 2, Screen.height / 2), 1);
        }
        else if (_animation == UIShowAnimation.Scale)
        {
            root.localScale = Vector3.zero;
            root.DOScale(1, 1);
        }
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    /// <param name="_animation"></param>
    /// <param name="_destroy"></param>
    public virtual void Hide(UIHideAnimation _animation = UIHideAnimation.None, bool _destroy = false)
    {
        if (_animation == UIHideAnimation.None)
        {
            _animation = hideAnimation;
        }

        // Because None falls back to hideAnimation, a caller cannot force an instant hide on a
        // panel whose hideAnimation is set; this branch runs only when both are None.
        if (_animation == UIHideAnimation.None)
        {
            if (_destroy)
            {
                UIManager.Instance.RemoveUI(this);
                Destroy(gameObject);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        else if (_animation == UIHideAnimation.CenterMoveToLeft)
        {
            root.DOMove(new Vector3(-Screen.width * 3 / 2, Screen.height / 2), 1).onComplete = delegate
            {
                if (_destroy)
                {
                    UIManager.Instance.RemoveUI(this);
                    Destroy(gameObject);
                }
                else
                {
                    gameObject.SetActive(false);
                    // The root goes back to the centre so the next Show without a move is on screen.
                    root.position = new Vector3(Screen.width / 2, Screen.height / 2);
                }
            };
        }
        else if (_animation == UIHideAnimation.CenterMoveToRight)
        {
            root.DOMove(new Vector3(Screen.width * 3 / 2, Screen.height / 2), 1).onComplete = delegate
            {
                if (_destroy)
                {
                    UIManager.Instance.RemoveUI(this);
                    Destroy(gameObject);
                }
                else
                {
                    gameObject.SetActive(false);
                    root.position = new Vector3(Screen.width / 2, Screen.height / 2);
                }
            };
        }
        else if (_animation == UIHideAnimation.Scale)
        {
            root.DOScale(0, 1).onComplete = delegate
            {
                if (_destroy)
                {
                    UIManager.Instance.RemoveUI(this);
                    Destroy(gameObject);
                }
                else
                {
                    gameObject.SetActive(false);
                    // Scale is restored to one so that a later Show without a scale animation does
                    // not leave the panel invisible at scale zero.
                    root.localScale = Vector3.one;
                }
            };
        }

    }
}

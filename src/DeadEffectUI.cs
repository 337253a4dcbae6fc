/*
 * Death flash: on Start the camera shakes while the image fades out over one second. Then the
 * shaking stops, deadEvent fires and the panel is destroyed through UIManager.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DeadEffectUI : BaseUI
{
    public delegate void deadDelegate();
    public event deadDelegate deadEvent;

    [SerializeField]
    Image image;

    // Use this for initialization
    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init()
    {
        GameManager.Instance.cameraManager.SetCameraShake(true);
        image.DOFade(0, 1).onComplete = delegate
         {
             GameManager.Instance.cameraManager.SetCameraShake(false);
             // Handlers must be attached before the one-second fade ends; anything subscribed
             // later is never called.
             if (deadEvent != null)
             {
                 deadEvent();
             }
             UIManager.Instance.DestroyUI(Config.UIPrefab.DeadEffectUI);
         };
    }
}

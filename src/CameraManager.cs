using System.Collections;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

/// <summary>
/// 摄像机管理者：跟随、抖动和黑边
/// </summary>
public class CameraManager : MonoBehaviour
{
    [Header("开场时间")]
    public float introTime = 1.5f;
    [Header("黑边时间")]
    public float cinematicsTime = 2f;
    [HideInInspector]
    public bool cinematics;//黑边是否显示

    private Coroutine cinematicsCoroutine;

    /// <summary>
    /// The camera follows the camera target; the game starts when the intro ends.
    /// </summary>
    public void Init()
    {
        ProCamera2D.Instance.AddCameraTarget(GameManager.Instance.gameScene.cameraTarget);
        StartCoroutine(Intro_IE());
    }

    IEnumerator Intro_IE()
    {
        // The ship sprints up while the camera catches up with it.
        yield return new WaitForSeconds(introTime);
        GameManager.Instance.GameStart_CallBack();
    }

    /// <summary>
    /// 摄像机抖动：持续抖动直到关闭
    /// </summary>
    public void SetCameraShake(bool _enable)
    {
        if (_enable)
        {
            ProCamera2DShake.Instance.ConstantShake(ProCamera2DShake.Instance.ConstantShakePresets[0]);
        }
        else
        {
            ProCamera2DShake.Instance.StopConstantShaking(0);
            ProCamera2DShake.Instance.StopShaking();
        }
    }

    /// <summary>
    /// 黑边动画：显示cinematicsTime秒后自动消失
    /// </summary>
    public void SetCinematics(bool _enable)
    {
        if (cinematicsCoroutine != null)
        {
            StopCoroutine(cinematicsCoroutine);
            cinematicsCoroutine = null;
        }
        cinematics = _enable;
        if (_enable) cinematicsCoroutine = StartCoroutine(Cinematics_IE());
    }

    IEnumerator Cinematics_IE()
    {
        yield return new WaitForSeconds(cinematicsTime);
        cinematics = false;
        cinematicsCoroutine = null;
    }
}

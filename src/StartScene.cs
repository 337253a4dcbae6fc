/*
 * Loads the Game scene in the background without switching to it. Once loading is ready, an image
 * fades out over one second before the scene may activate.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartScene : MonoBehaviour
{
    private AsyncOperation asyn;
    [SerializeField] private Image img;
    private bool inited;

    // Use this for initialization
    void Start()
    {
        asyn = SceneManager.LoadSceneAsync("Game");

        //不直接跳转场景
        asyn.allowSceneActivation = false;
    }

    // Update is called once per frame
    void Update()
    {
        // With activation held back, load progress stops at 0.9, so this is the ready signal.
        // Init's flag keeps the fade from restarting each frame.
        if (asyn.progress >= 0.9f)
        {
            Init();
        }
    }

    void Init()
    {
        if (inited)
            return;
        inited = true;
        img.DOFade(0, 1).onComplete = () =>
        {
            //讓場景可以進行跳轉
            asyn.allowSceneActivation = true;
        };
    }
}

/*
 * Plays background tracks one after another. Each clip is loaded from Resources by its name in
 * audioClipArr, and a coroutine starts the next one once the clip's length has passed. Each track
 * also registers the scene's ChangeColor for a Koreographer event named after it. Every frame, the
 * two visualizer lines are shown and faded in, or hidden and faded out, according to the flag that
 * SetLineEnable sets.
 */
using SonicBloom.Koreo;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 音乐管理者
/// </summary>
public class MusicManager : MonoBehaviour
{

    [EventID]
    [SerializeField]
    private string eventID; //事件编号

    public AudioSource musicSource;//背景音乐源
    public AudioSource voiceSource;//人声源，用于歌唱关卡背景
    /// <summary>
    /// 音乐ui
    /// </summary>
    public MusicUI musicUI { get { return UIManager.Instance.GetUI(Config.UIPrefab.MusicUI) as MusicUI; } }

    //音乐数组
    [SerializeField]
    public string[] audioClipArr;
    int bgmIndex;//当前音乐索引
    private AudioClip currAudioClip;//当前音乐段落
    AudioVisualization audioVisualization;//音乐可视化
    bool lineEnable = false;//线条为显示状态
    private Coroutine playBGM;//音乐播放协程

    private float[] samples = new float[128];//音频数据列表
    // Use this for initialization
    void Awake()
    {
        audioVisualization = GetComponent<AudioVisualization>();
        // Random.Range with ints excludes the upper bound. PlayBGM increments before loading, so a
        // pick of 2 first plays index 3, or wraps to 0.
        bgmIndex = Random.Range(0, audioClipArr.Length);//随机BGM
    }
    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {
        LineEnable();//线条显示和消失动画
    }

    public void Init()
    {
        PlayBGM();//播放背景音乐
        SetLineEnable(true);
    }
    /// <summary>
    /// 播放音乐
    /// </summary>
    public void PlayBGM()
    {
        bgmIndex++;
        // Wraps at the unlocked-track count stored by GameManager.RefreshMusicCount, not at the
        // array length: with a count of 3 the order runs 1, 2, 0, 1. That count must not exceed
        // audioClipArr.Length.
        if (bgmIndex >= PlayerPrefs.GetInt(Config.PlayerPrefs.HaveMusicCount)) bgmIndex = 0;
        //加载当前音乐
        currAudioClip = Resources.Load<AudioClip>("Music/" + audioClipArr[bgmIndex]);//当前背景音乐
        musicSource.clip = currAudioClip;//设置背景音乐源的audioClip

        // The event name is the clip name plus "Track", so each clip needs a Koreographer track of
        // that name.
        eventID = audioClipArr[bgmIndex] + "Track";//设置对应的事件名
        musicSource.Play();//开始播放
                           //Koreographer改变颜色
        // Unregistered first, so a track played again calls it once per event.
        Koreographer.Instance.UnregisterForEvents(eventID, GameManager.Instance.gameScene.ChangeColor);
        Koreographer.Instance.RegisterForEvents(eventID, GameManager.Instance.gameScene.ChangeColor);
        // Stopping the old coroutine keeps a single pending advance, so a manual PlayBGM call
        // skips ahead and restarts the timer instead of adding a second one.
        if (playBGM != null)
        {
            StopCoroutine(playBGM);
            playBGM = null;
        }
        playBGM = StartCoroutine(PlayBGM_IE(currAudioClip.length));

    }

    IEnumerator PlayBGM_IE(float _time)
    {
        yield return new WaitForSeconds(_time);
        PlayBGM();
    }
    /// <summary>
    /// 割裂出控制线条的可见性
    /// </summary>
    /// <param name="_enable"></param>
    public void SetLineEnable(bool _enable)
    {
        lineEnable = _enable;
    }

    /// <summary>
    /// 控制线条显示
    /// </summary>
    void LineEnable()
    {
        if (lineEnable)
        {
            if (!audioVisualization.lineLeft.gameObject.activeSelf || !audioVisualization.lineRight.gameObject.activeSelf)
            {
                audioVisualization.lineLeft.gameObject.SetActive(lineEnable);
                audioVisualization.lineRight.gameObject.SetActive(lineEnable);
            }
            // Alpha rises by the frame time, so lines starting at 0 reach full opacity after about
            // one second.
            audioVisualization.lineLeft.startColor += new Color(0, 0, 0, Time.deltaTime);
            audioVisualization.lineLeft.endColor += new Color(0, 0, 0, Time.deltaTime);
            audioVisualization.lineRight.startColor += new Color(0, 0, 0, Time.deltaTime);
            audioVisualization.lineRight.endColor += new Color(0, 0, 0, Time.deltaTime);
        }
        else
        {
            // The lines are deactivated on the first frame; their alpha keeps falling afterwards
            // while they are hidden.
            if (audioVisualization.lineLeft.gameObject.activeSelf || audioVisualization.lineRight.gameObject.activeSelf)
            {
                audioVisualization.lineLeft.gameObject.SetActive(lineEnable);
                audioVisualization.lineRight.gameObject.SetActive(lineEnable);
            }
            // Alpha stops at 0, so the lines fade in at once when shown again.
            if (audioVisualization.lineLeft.startColor.a <= 0) return;
            audioVisualization.lineLeft.startColor -= new Color(0, 0, 0, Time.deltaTime);
            audioVisualization.lineLeft.endColor -= new Color(0, 0, 0, Time.deltaTime);
            audioVisualization.lineRight.startColor -= new Color(0, 0, 0, Time.deltaTime);
            audioVisualization.lineRight.endColor -= new Color(0, 0, 0, Time.deltaTime);
        }
    }

    /// <summary>
    /// 改变颜色为指定颜色
    /// </summary>
    /// <param name="_colors"></param>
    public void ChangeColor(Color[] _colors)
    {
        // Only the first colour is used, and an empty array throws.
        musicUI.SetColor(_colors[0]);
    }

}

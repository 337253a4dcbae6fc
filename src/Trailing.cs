/*
 * Makes a sprite leave a trail of smaller copies of itself. Start clones the object count times,
 * shrinks each clone and collects all the renderers. Every frame, Update starts a coroutine that
 * snapshots the current pose and hands it to the clones one by one, delayTime apart, so clone k
 * lags by (k+1) times delayTime. ChangeColor recolours the sprite and every clone together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Trailing : MonoBehaviour
{
    Transform[] childArr;
    Color[] colorArr = new Color[] { new Color(1, 45.0f/ 255, 162.0f/255),
                                    new Color(1, 116.0f/ 255, 195.0f/255),
                                    new Color(1, 184.0f/ 255, 1)};

    List<SpriteRenderer> spriteList = new List<SpriteRenderer>();
    int colorIndex;

    [Header("个数")]
    public int count = 2;
    [Header("延时")]
    public float delayTime = 0.3f;
    [Header("大小间隔")]
    public float scaleInterval = 0.2f;

    private void Awake()
    {

    }
    private void Start()
    {
        GetComponent<SpriteRenderer>().color = colorArr[colorIndex];
        childArr = new Transform[count];
        for (int i = 0; i < count; i++)
        {
            childArr[i] = Instantiate(gameObject).transform;
            // Each clone loses its Trailing script so it does not spawn clones of its own, and
            // loses any Patrol so it only follows the poses it is given.
            Destroy(childArr[i].GetComponent<Trailing>());
            if (childArr[i].GetComponent<Patrol>() != null)
            {
                Destroy(childArr[i].GetComponent<Patrol>());
            }
        }
        spriteList.Add(GetComponent<SpriteRenderer>());
        for (int i = 0; i < childArr.Length; i++)
        {
            // Clones share this object's parent instead of becoming its children, so they do not
            // inherit its movement and can lag behind it.
            childArr[i].SetParent(transform.parent);
            childArr[i].position = transform.position;
            // Each clone is scaleInterval smaller than the one before: with count 2 and 0.2, the
            // scales are 0.8 and 0.6 of this sprite.
            childArr[i].transform.localScale = transform.localScale * (1 - scaleInterval * (i + 1));
            spriteList.Add(childArr[i].GetComponent<SpriteRenderer>());
        }
        Init();
    }
    private void Update()
    {
        // A new coroutine starts every frame, so many run at once, and each replays one earlier
        // pose.
        StartCoroutine(SetTrans());
    }

    /// <summary>
    /// 初始化设置
    /// </summary>
    public void Init()
    {

    }

    /// <summary>
    /// 修改轨迹
    /// </summary>
    IEnumerator SetTrans()
    {
        Vector3 pos = transform.position;
        Vector3 rotate = transform.eulerAngles;
        foreach (Transform _trans in childArr)
        {
            yield return new WaitForSeconds(delayTime);
            _trans.position = pos;
            _trans.eulerAngles = rotate;
        }
    }

    /// <summary>
    /// 修改颜色
    /// </summary>
    public void ChangeColor()
    {
        colorIndex++;
        // Cycles through the three colours and wraps back to the first after the last.
        if (colorIndex >= colorArr.Length)
        {
            colorIndex = 0;
        }
        foreach (var item in spriteList)
        {
            item.color = colorArr[colorIndex];
        }
    }
}

/*
 * Scrolls two stacked background tiles downward forever and paints both with one sprite from
 * Resources/Images/UI/BackGround. Start registers with the UI manager, loads the sprites and picks
 * a random starting index. Update moves and wraps the tiles each frame, and ChangeBackGround steps
 * to the next sprite.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;

public class BackGroundUI : BaseUI
{
    [SerializeField]
    Transform[] bgArr;

    Sprite[] spriteArr;

    int index;

    List<Sprite> spritesList = new List<Sprite>();

    // Use this for initialization
    void Start()
    {
        UIManager.Instance.AddUI(Config.UIPrefab.BackGroundUI, this);

        spriteArr = Resources.LoadAll<Sprite>("Images/UI/BackGround");
        // Random.Range with ints excludes the upper bound, so index lies in 0..Length-1; at least
        // one sprite must load, or ApplyBackGround indexes an empty array.
        index = UnityEngine.Random.Range(0, spriteArr.Length);
        ApplyBackGround();
    }

    // Update is called once per frame
    void Update()
    {
        float temp = Time.deltaTime / 2;
        bgArr[0].transform.position -= new Vector3(0, temp, 0);
        bgArr[1].transform.position -= new Vector3(0, temp, 0);
        foreach (Transform _bg in bgArr)
        {
            if (_bg.transform.localPosition.y < -1920)
            {
                // A tile that falls below -1920 local y jumps 3840 up, back above its partner.
                _bg.transform.localPosition += new Vector3(0, 3840, 0);
            }
        }
        if (bgArr[0].transform.position.y > bgArr[1].transform.position.y)
        {
            // Whichever tile is higher is placed exactly 1920 above the lower one, so drift cannot
            // open a gap; for example, a lower tile at -500 puts the upper one at 1420.
            bgArr[0].transform.localPosition = new Vector3(0, 3840 / 2 + bgArr[1].transform.localPosition.y, 0);
        }
        else
        {
            bgArr[1].transform.localPosition = new Vector3(0, 3840 / 2 + bgArr[0].transform.localPosition.y, 0);
        }
    }

    /// <summary>
    /// 修改背景
    /// </summary>
    public void ChangeBackGround()
    {
        index++;
        if (index >= spriteArr.Length)
        {
            index = 0;
        }
        ApplyBackGround();
    }

    private void ApplyBackGround()
    {
        foreach (Transform _tran in bgArr)
        {
            _tran.GetComponent<Image>().sprite = spriteArr[index];
        }
    }
}

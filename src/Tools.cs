/*
 * Stateless helpers used across the game: screen raycasts, hex colour parsing and pairing, ship
 * stats from sprite size, the upload record built from saved prefs, an in-place list shuffle,
 * language switching and level hint text. Each reads its inputs, Unity resources or PlayerPrefs at
 * call time.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Tools
{
    public static GameObject ScreenRay(Touch _touch)
    {
        Ray ray = Camera.main.ScreenPointToRay(_touch.position);
        RaycastHit hit;
        // Hits any layer at unlimited distance and logs the name of the object hit; returns null
        // on a miss.
        if (Physics.Raycast(ray, out hit) && hit.collider != null)
        {
            Debug.Log(hit.collider.gameObject.name);
            return hit.collider.gameObject;
        }
        return null;
    }

    public static GameObject ScreenRay()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // The mouse version only hits layer 10, within 10000 units.
        LayerMask layer = 1 << 10;
        if (Physics.Raycast(ray, out hit, maxDistance: 10000, layerMask: layer) && hit.collider != null)
        {
            Debug.Log(hit.collider.gameObject.name);
            return hit.collider.gameObject;
        }
        return null;
    }

    public static Color HexToColor(string hex)
    {
        // Expects six hex digits with no leading #: "FF8000" gives (1, 0.502, 0). Extra
        // characters, such as an alpha pair, are ignored, and fewer than six throw.
        byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
        return new Color(r / 255f, g / 255f, b / 255f, 1);
    }

    public static Color[] HexToColor(string[] hex)
    {
        Color[] colors = new Color[hex.Length];
        for (int i = 0; i < colors.Length; i++)
        {
            colors[i] = HexToColor(hex[i]);
        }
        return colors;
    }

    public static Color[] GetTwoColor(Color[] _colors, int _index)
    {
        Color[] colors = new Color[2];
        int index1 = _index % _colors.Length;
        // The second colour sits half the array further on: with six colours and index 7, the pair
        // is entries 1 and 4. An empty array divides by zero, and a negative index gives a
        // negative remainder that is out of range.
        int index2 = (_index + _colors.Length / 2) % _colors.Length;
        colors[0] = _colors[index1];
        colors[1] = _colors[index2];
        return colors;
    }

    public static ShipModel GetShipInfo(int _id)
    {
        ShipModel model = new ShipModel();

        model.ID = _id;
        // The sprite Ship<id>-1 must exist; otherwise Resources.Load returns null and the next
        // line throws.
        Sprite sprite = Resources.Load<Sprite>("Images/Ship/Ship" + _id + "-1");
        model.SpriteH = sprite.texture.height;
        model.SpriteW = sprite.texture.width;
        // World size is the texture size divided by ten, so a 200x100 texture gives width 20 and
        // height 10.
        model.Height = model.SpriteH / 10f;
        model.Width = model.SpriteW / 10f;
        // Hit points by id: 0 gives 1, 1 gives 2, 2 to 7 give 1, 8 to 15 give 2, and 16 upward
        // give 3. Negative ids fall into the 7-or-less branch and get 1.
        if (_id == 0)
        {
            model.MaxHp = 1;
        }
        else if (_id == 1)
        {
            model.MaxHp = 2;
        }
        else if (_id <= 7)
        {
            model.MaxHp = 1;
        }
        else if (_id <= 15)
        {
            model.MaxHp = 2;
        }
        else
        {
            model.MaxHp = 3;
        }

        return model;
    }
    
    public static UserUploadData GetUserUploadData()
    {
        // Missing keys read as an empty name, level zero and game time zero.
        return new UserUploadData
        {
            UserID = PlayerPrefs.GetString(Config.PlayerPrefs.PlayerName),
            LevelIndex = PlayerPrefs.GetInt(Config.PlayerPrefs.PlayerLevel),
            DeadTimes = GameManager.Instance.player.deadTimes,
            GameTime = PlayerPrefs.GetFloat(Config.PlayerPrefs.GameTime)
        };
    }

    public static List<T> ListRandom<T>(List<T> myList)
    {
        // The list is shuffled in place and the same instance is returned. Each position swaps
        // with a random position anywhere in the list, so an empty or single-item list comes back
        // unchanged.
        System.Random ran = new System.Random();
        int index = 0;
        T temp = default(T);
        for (int i = 0; i < myList.Count; i++)
        {
            index = ran.Next(0, myList.Count);
            if (index != i)
            {
                temp = myList[i];
                myList[i] = myList[index];
                myList[index] = temp;
            }
        }

        return myList;
    }

    /// <summary>
    /// 切换语言
    /// </summary>
    public static void ChangeLanguage()
    {
        // Applies the chosen language to the localization manager and saves its enum number under
        // the language setting key.
        I2.Loc.LocalizationManager.CurrentLanguage = Config.languageType.ToString();
        PlayerPrefs.SetInt(Config.Setting.Language, (int)Config.languageType);
    }

    public static string GetLevelHintWithIndex(int _index)
    {
        // Fixed hint text exists for levels 1 to 14; any other index returns null, so callers must
        // handle null.
        switch (_index)
        {
            case 1:
                return "静止";
            case 2:
                return "移动";
            case 3:
                return "旋转";
            case 4:
                return "缩放";
            case 5:
                return "发射";
            case 6:
                return "轨迹";
            case 7:
                return "生长";
            case 8:
                return "马里奥";
            case 9:
                return "黑洞";
            case 10:
                return "传送";
            case 11:
                return "坦克大战";
            case 12:
                return "流星";
            case 13:
                return "贪吃蛇";
            case 14:
                return "通过基本元素";
            default:
                break;
        }
        return null;
    }

    public static string DateTimeToString(DateTime _dateTime)
    {
        // Uses the current culture's default format, so the text differs between device locales.
        return _dateTime.ToString();
    }

}

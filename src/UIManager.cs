/*
 * Keeps one persistent UIManager and a registry of UI panels keyed by their Resources path. The
 * first access to Instance creates the manager if none exists, and its Awake loads a black overlay
 * and opens the start, hint and music panels. OpenUI instantiates a panel on the first request and
 * only shows it afterwards. GetUI, CloseUI and DestroyUI all look the panel up by the same path.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI管理者
/// </summary>
public class UIManager : MonoBehaviour
{
    private static UIManager uiManager;

    public static UIManager Instance
    {
        get
        {
            if (uiManager == null)
            {
                // AddComponent runs Awake at once, which sets uiManager and opens the start
                // panels, so a caller such as GameManager.Awake gets StartUI back right away.
                uiManager = new GameObject("UIManager").AddComponent<UIManager>();
            }
            return uiManager;
        }
    }
    public Dictionary<string, BaseUI> ui_dic = new Dictionary<string, BaseUI>();
    private void Awake()
    {
        uiManager = this;
        DontDestroyOnLoad(this);
        // The overlay is parented here but never registered, so GetUI cannot find it.
        Instantiate(Resources.Load<GameObject>(Config.UIPrefab.BlackUI), transform);
        OpenUI(Config.UIPrefab.StartUI);
        OpenUI(Config.UIPrefab.HintUI);
        OpenUI(Config.UIPrefab.MusicUI);
    }

    private void Start()
    {
    }

    /// <summary>
    /// 界面打开
    /// </summary>
    /// <param name="_path">UI路径</param>
    /// <param name="_animation">动画</param>
    public void OpenUI(string _path, UIShowAnimation _animation = UIShowAnimation.None)
    {
        if (ui_dic.ContainsKey(_path))
        {
            // Only a reopened panel uses _animation; a first open always shows with None.
            ui_dic[_path].Show(_animation);
        }
        else
        {
            BaseUI baseUI = Instantiate(Resources.Load<GameObject>(_path), transform).GetComponent<BaseUI>();
            // Strips Unity's clone suffix so the panel's name matches its prefab.
            baseUI.gameObject.name = baseUI.gameObject.name.Replace("(Clone)", string.Empty);
            ui_dic.Add(_path, baseUI);
            baseUI.Show(UIShowAnimation.None);
        }
    }

    /// <summary>
    /// 界面打开 T为返回的界面， ** 因为打开界面时是异步的  未打开时 Open() 还未传到界面
    /// </summary>
    /// <param name="_path">UI路径</param>
    /// <param name="_animation">动画</param>
    public T OpenUI<T>(string _path, UIShowAnimation _animation = UIShowAnimation.None)
    {
        // Returns default(T), which is null for a component type, when the panel or the component
        // T is missing.
        OpenUI(_path, _animation);
        return GetUI<T>(_path);
    }
    /// <summary>
    /// 界面关闭
    /// </summary>
    /// <param name="_path">UI路径</param>
    /// <param name="_animation">动画</param>
    /// <param name="_destroy">是否销毁</param>
    public void CloseUI(string _path, UIHideAnimation _animation = UIHideAnimation.None, bool _destroy = false)
    {
        if (ui_dic.ContainsKey(_path))
        {
            // An unknown path is ignored.
            ui_dic[_path].Hide(_animation, _destroy);
        }
    }

    /// <summary>
    /// 拿到UI
    /// </summary>
    /// <param name="_path"></param>
    /// <returns></returns>
    public BaseUI GetUI(string _path)
    {
        if (ui_dic.ContainsKey(_path))
        {
            return ui_dic[_path];
        }
        return null;
    }
    /// <summary>
    /// 拿到UI的指定组键
    /// </summary>
    /// <returns></returns>
    public T GetUI<T>(string _path)
    {
        if (GetUI(_path) != null)
        {
            if (GetUI(_path).GetComponent<T>() != null)
            {
                return GetUI(_path).GetComponent<T>();
            }
        }
        return default(T);
    }


    /// <summary>
    /// 添加UI
    /// </summary>
    /// <param name="_path"></param>
    /// <param name="_baseUI"></param>
    public void AddUI(string _path, BaseUI _baseUI)
    {
        if (!ui_dic.ContainsKey(_path))
        {
            // The first registration wins; a second panel under the same path is ignored.
            ui_dic.Add(_path, _baseUI);
        }
    }

    /// <summary>
    /// 移除UI
    /// </summary>
    /// <param name="_baseUI"></param>
    public void RemoveUI(BaseUI _baseUI)
    {
        foreach (var item in ui_dic)
        {
            if (item.Value == _baseUI)
            {
                // Leaves the loop at once, because removing during foreach invalidates the
                // enumerator; only the first entry holding this panel is removed.
                ui_dic.Remove(item.Key);
                break;
            }
        }
    }

    /// <summary>
    /// 关闭并销毁UI
    /// </summary>
    /// <param name="_path"></param>
    public void DestroyUI(string _path)
    {
        if (ui_dic.ContainsKey(_path))
        {
            Destroy(ui_dic[_path].gameObject);
            ui_dic.Remove(_path);
        }
    }
}

using DynamicLight2D;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The UIPrefab/* assets, built in code in their plainest form: a full-screen root with the BaseUI
/// script and its "root" child, and exactly the children, components and fields that the scripts
/// look up. Screen pixels (1080 x 1920); decorative images and texts do not catch taps, so the
/// taps that steer the ship pass through. Buttons carry AudioPlay and are wired as the editor
/// would, except those whose script adds its own listener.
/// </summary>
public static class UIPrefabs
{
    public static void Register()
    {
        Engine.RegisterPrefab(Config.UIPrefab.BlackUI, BuildBlackUI);
        Engine.RegisterPrefab(Config.UIPrefab.StartUI, BuildStartUI);
        Engine.RegisterPrefab(Config.UIPrefab.HintUI, BuildHintUI);
        Engine.RegisterPrefab(Config.UIPrefab.MusicUI, BuildMusicUI);
        Engine.RegisterPrefab(Config.UIPrefab.GameUI, BuildGameUI);
        Engine.RegisterPrefab(Config.UIPrefab.DeadEffectUI, BuildDeadEffectUI);
        Engine.RegisterPrefab(Config.UIPrefab.MissionUI, BuildMissionUI);
        Engine.RegisterPrefab(Config.UIPrefab.AskUI, BuildAskUI);
        Engine.RegisterPrefab(Config.UIPrefab.LevelTeachUI, BuildLevelTeachUI);
        Engine.RegisterPrefab(Config.UIPrefab.GreatUI, BuildGreatUI);
        Engine.RegisterPrefab(Config.UIPrefab.HangarUI, BuildHangarUI);
        Engine.RegisterPrefab(Config.UIPrefab.SettingUI, BuildSettingUI);
        // BackGroundUI is not loaded: it is a scene object (Scenes.BuildGame) that adds itself.
    }

    // ---- small helpers ----

    /// <summary>A new child with a RectTransform; its pivot at screen point (x, y).</summary>
    public static GameObject Ui(Transform parent, string name, float x, float y, float w, float h)
    {
        var go = new GameObject(name, typeof(RectTransform));
        var rt = (RectTransform)go.transform;
        if (parent != null) rt.SetParent(parent, false);
        rt.sizeDelta = new Vector2(w, h);
        rt.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>A decorative Image or Text: it does not catch taps.</summary>
    static T Graphic<T>(Transform parent, string name, float x, float y, float w, float h) where T : Graphic
    {
        var g = Ui(parent, name, x, y, w, h).AddComponent<T>();
        g.raycastTarget = false;
        return g;
    }

    /// <summary>A button (Image, Button, AudioPlay), wired to target.method when given.</summary>
    static Button Btn(Transform parent, string name, float x, float y, float w, float h, Object target = null, string method = null, int? arg = null)
    {
        var go = Ui(parent, name, x, y, w, h);
        var button = go.AddComponent<Button>();
        button.targetGraphic = go.AddComponent<Image>();
        go.AddComponent<AudioPlay>();
        if (method != null && arg == null) button.onClick.AddPersistentListener(target, method);
        if (method != null && arg != null) button.onClick.AddPersistentListener(target, method, arg.Value);
        return button;
    }

    static Toggle Tog(Transform parent, string name, float x, float y, float w, float h)
    {
        var go = Ui(parent, name, x, y, w, h);
        var toggle = go.AddComponent<Toggle>();
        toggle.targetGraphic = go.AddComponent<Image>();
        return toggle;
    }

    /// <summary>A full-screen panel with its script and the "root" child that BaseUI animates.</summary>
    static T Panel<T>(string name, out Transform root) where T : BaseUI
    {
        var go = Ui(null, name, 540, 960, 1080, 1920);
        root = Ui(go.transform, "root", 540, 960, 1080, 1920).transform;
        return go.AddComponent<T>();
    }

    /// <summary>A modal panel's backdrop: it catches the taps under the panel.</summary>
    static void Backdrop(Transform root) =>
        Ui(root, "bg", 540, 960, 1080, 1920).AddComponent<Image>().color = new Color(0, 0, 0, 0.6f);

    // ---- the prefabs ----

    /// <summary>The splash: a black screen and a logo that fade away, and a particle.</summary>
    static GameObject BuildBlackUI()
    {
        var go = Ui(null, "BlackUI", 540, 960, 1080, 1920);
        var black = go.AddComponent<BlackUI>();
        var bg = Graphic<Image>(go.transform, "black", 540, 960, 1080, 1920);
        bg.color = Color.black;
        var logo = Graphic<Image>(go.transform, "logo", 540, 960, 600, 300);
        var particle = new GameObject("particle");
        particle.transform.SetParent(go.transform, false);
        Scenes.Set(black, "imageArr", new[] { bg, logo });
        Scenes.Set(black, "particle", particle.AddComponent<ParticleSystem>());
        return go;
    }

    /// <summary>The start panel (a full-screen start button, hangar and mission buttons) and the ship.</summary>
    static GameObject BuildStartUI()
    {
        var ui = Panel<StartUI>("StartUI", out Transform root);
        Btn(root, "btnStart", 540, 960, 1080, 1920, ui, "OnClickStart").image.color = new Color(0, 0, 0, 0);
        Btn(root, "btnHangar", 270, 200, 300, 150, ui, "OnClickHangar");
        Btn(root, "btnMission", 810, 200, 300, 150, ui, "OnClickMission");
        ui.player = BuildShip(ui.transform);
        // The ship's debug switch, wired in the same prefab; it stays in play when the panel hides.
        Tog(ui.transform, "togDebug", 90, 1820, 120, 120).onValueChanged.AddPersistentListener(ui.player, "SetDebugModel");
        return ui.gameObject;
    }

    /// <summary>The ship (world units): waits at the birth point.</summary>
    static Player BuildShip(Transform parent)
    {
        GameObject Node(Transform p, string name)
        {
            var g = new GameObject(name);
            g.transform.SetParent(p, false);
            return g;
        }
        var ship = Node(parent, "Player");
        ship.tag = Config.Tag.Player;
        ship.transform.position = new Vector3(0, LevelPrefabs.BirthY, 0);
        ship.AddComponent<SpriteRenderer>();
        ship.AddComponent<Rigidbody2D>();
        ship.AddComponent<PolygonCollider2D>();
        var player = ship.AddComponent<Player>();
        ship.AddComponent<PlayerLight>();

        var light = Node(ship.transform, "2DLight").AddComponent<DynamicLight>();
        light.RangeAngle = 60;
        light.LightColor = new Color(1, 1, 1, 0); // off until a headlight prop
        var trailPar = Node(ship.transform, "TrailPar");
        trailPar.transform.localPosition = new Vector3(0, -1, 0);
        var trail = Node(trailPar.transform, "Trail");
        trail.AddComponent<SpriteRenderer>();
        trail.AddComponent<Animator>();
        Node(trailPar.transform, "TrailParticle").AddComponent<ParticleSystem>();
        Node(trailPar.transform, "TrailParticle1").AddComponent<ParticleSystem>();
        Node(ship.transform, "BreathLight").AddComponent<SpriteRenderer>();
        var shieldParticle = Node(ship.transform, "ShieldParticle").AddComponent<ParticleSystem>();
        shieldParticle.loop = false;
        Node(ship.transform, "Shield").AddComponent<SpriteRenderer>();
        return player;
    }

    static GameObject BuildHintUI()
    {
        var ui = Panel<HintUI>("HintUI", out Transform root);
        Scenes.Set(ui, "gird", Ui(root, "gird", 540, 1300, 800, 400).transform);
        return ui.gameObject;
    }

    /// <summary>Music bars along the left edge; each grows to the right (pivot on its left end).</summary>
    static GameObject BuildMusicUI()
    {
        var ui = Panel<MusicUI>("MusicUI", out Transform root);
        var bars = new Image[16];
        for (int i = 0; i < bars.Length; i++)
        {
            bars[i] = Graphic<Image>(root, "bar" + i, 0, 60 + i * 120, ui.minWidth, 20);
            bars[i].rectTransform.pivot = new Vector2(0, 0.5f);
            bars[i].color = new Color(1, 1, 1, 0.5f);
        }
        Scenes.Set(ui, "bars", bars);
        return ui.gameObject;
    }

    /// <summary>
    /// The in-game HUD: gold, HP and energy bars, the invincibility toggle and small buttons along
    /// the top; btnPause and hideUI (btnAgain) are direct children, as GameUI.Awake finds them.
    /// </summary>
    static GameObject BuildGameUI()
    {
        var ui = Panel<GameUI>("GameUI", out Transform root);
        var coin = Graphic<Image>(root, "coin", 60, 1840, 60, 60);
        coin.gameObject.SetActive(false); // the template that CollectGold copies and flies here
        ui.gold = Graphic<Text>(root, "gold", 200, 1840, 200, 60);
        ui.gold.text = "0";
        ui.hpImage = Graphic<Image>(root, "hp", 540, 1860, 300, 30);
        ui.energyImage = Graphic<Image>(root, "energy", 540, 1810, 300, 30);
        ui.togInvincible = Tog(root, "togInvincible", 990, 1680, 120, 120);
        ui.togInvincible.onValueChanged.AddPersistentListener(ui, "OnClickInvincible");
        var share = Btn(root, "btnShare", 990, 1540, 120, 120, ui, "OnClickShare");
        Btn(root, "btnRotate", 90, 1680, 120, 120, ui, "OnClickRotate");
        Btn(root, "btnResetPosition", 90, 1540, 120, 120, ui, "OnClickResetPosition");
        Scenes.Set(ui, "obj_gold", coin.gameObject);
        Scenes.Set(ui, "objShare", share.gameObject);

        // GameUI.Start adds the listeners of these two itself.
        var hideUI = Ui(ui.transform, "hideUI", 540, 960, 1080, 1920);
        Btn(hideUI.transform, "btnAgain", 540, 960, 400, 150);
        var pause = Btn(ui.transform, "btnPause", 990, 1830, 120, 120);
        Graphic<Image>(pause.transform, "side", 990, 1830, 120, 120);
        Graphic<Image>(pause.transform, "outSide", 990, 1830, 140, 140);
        return ui.gameObject;
    }

    static GameObject BuildDeadEffectUI()
    {
        var ui = Panel<DeadEffectUI>("DeadEffectUI", out Transform root);
        Scenes.Set(ui, "image", Graphic<Image>(root, "image", 540, 960, 1080, 1920));
        return ui.gameObject;
    }

    /// <summary>Mission list: the rows (Prefab/mission-item) go into content.</summary>
    static GameObject BuildMissionUI()
    {
        var ui = Panel<MissionUI>("MissionUI", out Transform root);
        Backdrop(root);
        Scenes.Set(ui, "content", Ui(root, "content", 540, 1000, 900, 1000).transform);
        Btn(root, "btnMissionClose", 900, 1600, 120, 120, ui, "OnClickClose");
        return ui.gameObject;
    }

    static GameObject BuildAskUI()
    {
        var ui = Panel<AskUI>("AskUI", out Transform root);
        Backdrop(root);
        Scenes.Set(ui, "tip", Graphic<Text>(root, "tip", 540, 1050, 800, 200));
        Btn(root, "btnYes", 390, 850, 250, 120, ui, "OnClickYes");
        Btn(root, "btnNo", 690, 850, 250, 120, ui, "OnClickNo");
        return ui.gameObject;
    }

    /// <summary>The tutorial overlay on the left half; it does not catch taps (the taps steer).</summary>
    static GameObject BuildLevelTeachUI()
    {
        var ui = Panel<LevelTeachUI>("LevelTeachUI", out Transform root);
        var mask = Graphic<Image>(root, "mask", 270, 960, 540, 1920);
        mask.color = new Color(0, 0, 0, 0.5f);
        var finger = Graphic<Image>(root, "finger", 270, 600, 150, 150);
        Graphic<Image>(finger.transform, "pos", 240, 660, 100, 100);
        Scenes.Set(ui, "mask", mask.transform);
        Scenes.Set(ui, "finger", finger.gameObject);
        return ui.gameObject;
    }

    /// <summary>The rating prompt: five star buttons (OnClickStar(1..5)), Great and No shown at 4-5 stars.</summary>
    static GameObject BuildGreatUI()
    {
        var ui = Panel<GreatUI>("GreatUI", out Transform root);
        Backdrop(root);
        var stars = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            stars[i] = Btn(root, "star" + (i + 1), 340 + i * 100, 1000, 90, 90, ui, "OnClickStar", i + 1).image;
            stars[i].color = new Color(1, 1, 1, 0.3f);
        }
        var great = Btn(root, "bt_great", 390, 800, 250, 120, ui, "OnClickGreat").gameObject;
        var no = Btn(root, "bt_no", 690, 800, 250, 120, ui, "OnClickNo").gameObject;
        great.SetActive(false);
        no.SetActive(false);
        Scenes.Set(ui, "img_star", stars);
        Scenes.Set(ui, "bt_great", great);
        Scenes.Set(ui, "bt_no", no);
        return ui.gameObject;
    }

    /// <summary>
    /// The hangar: a horizontal ScrollRect (1080 wide) whose content holds one item per ship,
    /// 300 px apart, so that at horizontalNormalizedPosition i/(n-1) ship i is at the screen's
    /// centre; the Scrollbar follows the ScrollRect. Each item: the ship Image with a Button
    /// (OnClickShip(i)) and a "frame" Image. Below: size, HP icons, owned / buy / store reward.
    /// </summary>
    static GameObject BuildHangarUI()
    {
        const float y = 1100, step = 300;
        var ui = Panel<HangarUI>("HangarUI", out Transform root);
        Backdrop(root);
        var view = Ui(root, "ScrollView", 540, y, 1080, 400);
        view.AddComponent<Image>().color = new Color(0, 0, 0, 0); // catches swipes between the ships
        var scrollRect = view.AddComponent<ScrollRect>();
        var content = (RectTransform)Ui(scrollRect.transform, "Content", 0, y, 1080 + step * (LevelPrefabs.ShipCount - 1), 300).transform;
        content.pivot = new Vector2(0, 0.5f);
        content.position = new Vector3(0, y, 0);
        scrollRect.content = content;
        var ships = new GameObject[LevelPrefabs.ShipCount];
        for (int i = 0; i < ships.Length; i++)
        {
            var item = Btn(content, "ship" + i, 540 + i * step, y, 250, 250, ui, "OnClickShip", i);
            item.image.sprite = Resources.Load<Sprite>("Images/Ship/Ship" + i + "-1");
            Graphic<Image>(item.transform, "frame", 540 + i * step, y, 270, 270);
            ships[i] = item.gameObject;
        }
        ui.shipArr = ships;
        var scrollbar = Ui(root, "Scrollbar", 540, 860, 900, 20).AddComponent<Scrollbar>();
        scrollRect.horizontalScrollbar = scrollbar;

        var money = Graphic<Text>(root, "money", 540, 1700, 400, 80);
        var sizes = new[] { Graphic<Text>(root, "width", 390, 760, 200, 60), Graphic<Text>(root, "height", 690, 760, 200, 60) };
        var hp = new Image[3];
        for (int i = 0; i < hp.Length; i++) hp[i] = Graphic<Image>(root, "hp" + i, 440 + i * 100, 660, 80, 80);
        var owned = Graphic<Text>(root, "owned", 540, 520, 300, 100);
        owned.text = "Owned";
        var buy = Btn(root, "btnBuy", 540, 520, 300, 120, ui, "OnClickBuyShip");
        Graphic<Text>(buy.transform, "value", 540, 520, 250, 100);
        var great = Btn(root, "btnGreat", 540, 520, 300, 120, ui, "OnClickGreat");
        Btn(root, "btnHangarClose", 900, 1700, 120, 120, ui, "OnClickClose");

        Scenes.Set(ui, "scrollRect", scrollRect);
        Scenes.Set(ui, "scrollbar", scrollbar);
        Scenes.Set(ui, "have", new[] { owned.gameObject, buy.gameObject, great.gameObject });
        Scenes.Set(ui, "img_hp", hp);
        Scenes.Set(ui, "text_size", sizes);
        Scenes.Set(ui, "money", money);
        return ui.gameObject;
    }

    /// <summary>Settings: music and voice toggles (SettingUI listens to them itself) and close.</summary>
    static GameObject BuildSettingUI()
    {
        var ui = Panel<SettingUI>("SettingUI", out Transform root);
        Backdrop(root);
        Scenes.Set(ui, "togMusic", Tog(root, "togMusic", 540, 1100, 150, 150));
        Scenes.Set(ui, "togVoice", Tog(root, "togVoice", 540, 900, 150, 150));
        Btn(root, "btnSettingClose", 540, 600, 250, 120, ui, "OnClickClose");
        return ui.gameObject;
    }
}

using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Prefab/* assets, built in code in their plainest form: exactly the children, components
/// and fields that their scripts look up. World units; the view is 9 x 16 (Scenes.CameraSize).
/// </summary>
public static class LevelPrefabs
{
    /// <summary>Every level, boss and rest level is this tall (StartLine at 0, EndLine at the top).</summary>
    public const float Height = 40;
    /// <summary>The birth point: the bottom of the lower rest level.</summary>
    public const float BirthY = 0;
    /// <summary>Ships in Resources/Images/Ship (two sprites each).</summary>
    public const int ShipCount = 20;

    public static void Register()
    {
        Engine.RegisterPrefab("Prefab/hint", BuildHint);
        Engine.RegisterPrefab(Config.Prefab.missionItem, BuildMissionItem);
        Engine.RegisterPrefab(Config.Prefab.SideLaser, BuildSideLaser);
        Engine.RegisterPrefab(Config.Path.Share, BuildShare);
        Engine.RegisterPrefab(Config.Prefab.ObstacleParticle, () => new GameObject("ObstacleParticle", typeof(ParticleSystem)));
        Engine.RegisterPrefab(Config.Prefab.LevelGoldCoin, BuildGoldCoin);
        Engine.RegisterPrefab(Config.Path.LevelRest, BuildLevelRest);
        // Levels 0 to 15, so the rating prompt at level 15 can be reached.
        for (int i = 0; i < 16; i++)
        {
            int index = i;
            Engine.RegisterPrefab(Config.Path.Level + index, () => BuildLevel("Level_" + index, index, false));
            Engine.RegisterPrefab(Config.Path.bossLevel + index, () => BuildLevel("Boss_" + index, index, true));
        }
    }

    // ---- small helpers ----

    static GameObject Child(GameObject parent, string name, float x, float y)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>A SpriteRenderer with the blank block sprite (1 x 1 world unit).</summary>
    static SpriteRenderer AddSprite(GameObject go)
    {
        var r = go.AddComponent<SpriteRenderer>();
        r.sprite = Resources.Load<Sprite>("Images/Unit/block");
        return r;
    }

    // ---- UI items ----

    /// <summary>HintUI.CreateHint: a Text that fades away.</summary>
    static GameObject BuildHint()
    {
        var go = UIPrefabs.Ui(null, "hint", 0, 0, 800, 80);
        var text = go.AddComponent<Text>();
        text.raycastTarget = false;
        return go;
    }

    /// <summary>MissionUI's row: Mission with its text (localized term), claim button, reward and icon.</summary>
    static GameObject BuildMissionItem()
    {
        var go = UIPrefabs.Ui(null, "mission-item", 0, 0, 900, 160);
        var mission = go.AddComponent<Mission>();
        var messionText = UIPrefabs.Ui(go.transform, "messionText", -150, 0, 500, 100).AddComponent<Text>();
        messionText.gameObject.AddComponent<Localize>();
        var icon = UIPrefabs.Ui(go.transform, "icon", 200, 0, 80, 80);
        icon.AddComponent<Image>();
        var txtMoney = UIPrefabs.Ui(go.transform, "txtMoney", 280, 0, 100, 80).AddComponent<Text>();
        txtMoney.text = "0";
        var btn = UIPrefabs.Ui(go.transform, "btMession", 380, 0, 120, 120);
        var button = btn.AddComponent<Button>();
        button.targetGraphic = btn.AddComponent<Image>();
        button.onClick.AddPersistentListener(mission, "OnClickReceiveReward");
        btn.AddComponent<AudioPlay>();
        UIPrefabs.Ui(btn.transform, "Checkmark", 380, 0, 80, 80).AddComponent<Text>().raycastTarget = false;
        Scenes.Set(mission, "messionText", messionText);
        Scenes.Set(mission, "btMession", button);
        Scenes.Set(mission, "txtMoney", txtMoney);
        mission.icon = (RectTransform)icon.transform;
        return go;
    }

    /// <summary>The share overlay shown while the screen is captured.</summary>
    static GameObject BuildShare()
    {
        var go = UIPrefabs.Ui(null, "share", 540, 960, 1080, 1920);
        go.AddComponent<Canvas>().sortingOrder = 100;
        var image = UIPrefabs.Ui(go.transform, "image", 540, 960, 1080, 1920).AddComponent<Image>();
        image.raycastTarget = false;
        return go;
    }

    // ---- world items ----

    /// <summary>SideWall.ShowLaser: a thin beam that grows along the wall and fades.</summary>
    static GameObject BuildSideLaser()
    {
        var go = Child(null, "sideLaser", 0, 0);
        go.transform.localScale = new Vector3(0.1f, 1, 1);
        AddSprite(go).color = new Color(1, 1, 1, 0.8f);
        return go;
    }

    static Prop AddProp(GameObject level, PropType type, float x, float y, bool adsorbent = false)
    {
        var go = Child(level, "prop_" + type, x, y);
        go.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        AddSprite(go);
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        var prop = go.AddComponent<Prop>();
        prop.propype = type;
        prop.adsorbent = adsorbent;
        return prop;
    }

    static GameObject ObstacleBlock(GameObject level, string name, float x, float y, float w, float h)
    {
        var go = Child(level, name, x, y);
        go.tag = Config.Tag.obstacle;
        go.transform.localScale = new Vector3(w, h, 1);
        AddSprite(go);
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<Obstacle>();
        return go;
    }

    static void Lines(GameObject level)
    {
        Child(level, "StartLine", 0, 0).AddComponent<StartLine>();
        var end = Child(level, "EndLine", 0, Height);
        var box = end.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(Scenes.HalfWidth * 2 + 2, 0.2f);
        end.AddComponent<EndLine>();
    }

    /// <summary>
    /// Level_i / Boss_i: the ship climbs the centre line (x 0), so two pairs of side bars leave a
    /// central gap and a block patrols across it (with its trail); one prop of each type lies on the
    /// line. Higher indexes and bosses have narrower gaps; bosses patrol faster.
    /// </summary>
    static GameObject BuildLevel(string name, int index, bool boss)
    {
        var root = new GameObject(name);
        root.AddComponent<Level>();
        Lines(root);
        float gap = (boss ? 2f : 2.8f) - 0.2f * (index % 3);
        float bar = Scenes.HalfWidth - gap / 2;
        for (int k = 0; k < 2; k++)
        {
            float y = 10 + 10 * k + (index % 2) * 2;
            ObstacleBlock(root, "obstacle_" + (2 * k), -(gap + bar) / 2, y, bar, 0.6f);
            ObstacleBlock(root, "obstacle_" + (2 * k + 1), (gap + bar) / 2, y, bar, 0.6f);
        }
        var patrolBlock = ObstacleBlock(root, "patrol", -2, 30, 1.2f, 1.2f);
        var patrol = patrolBlock.AddComponent<Patrol>();
        patrol.offset = new Vector3(4, 0, 0);
        patrol.time = boss ? 1.2f : 2f;
        patrolBlock.AddComponent<Trailing>();
        AddProp(root, PropType.Gold, 0, 5, true);
        AddProp(root, PropType.HP, 0, 15);
        AddProp(root, PropType.Energy, 0, 25);
        AddProp(root, PropType.Shield, 0, 34);
        AddProp(root, PropType.Light, 0, 37);
        return root;
    }

    /// <summary>LevelCoin puts it at x -50: gold all along the ship's 4 s flight from y -10 to 8.</summary>
    static GameObject BuildGoldCoin()
    {
        var root = new GameObject("Level_GoldCoin");
        for (int i = 0; i < 12; i++) AddProp(root, PropType.Gold, 0, -8 + 1.5f * i, true);
        return root;
    }

    /// <summary>
    /// The rest level: Level + LevelRest, its LevelText and three chests (gold coin in the middle of
    /// the ship's path, hp and shield to the sides), plus a breathing light and a water wave.
    /// </summary>
    static GameObject BuildLevelRest()
    {
        var root = new GameObject("LevelRest");
        root.AddComponent<Level>();
        root.AddComponent<LevelRest>();
        Lines(root);
        var text = Child(root, "levelText", 0, 6);
        text.AddComponent<TextMesh>();
        text.AddComponent<LevelText>();
        Chest(root, "TreasureBox_hp", TreasureBox.TreasureBoxType.hp, -3, 16);
        Chest(root, "TreasureBox_goldCoin", TreasureBox.TreasureBoxType.goldCoin, 0, 16);
        Chest(root, "TreasureBox_shield", TreasureBox.TreasureBoxType.shield, 3, 16);

        var glow = Child(root, "birthLight", 0, 30);
        var birth = glow.AddComponent<BirthLight>();
        Scenes.Set(birth, "birthSprite", AddSprite(glow));
        var wave = Child(root, "waterWave", 0, 2);
        AddSprite(wave);
        wave.AddComponent<WaterWave>();
        return root;
    }

    static void Chest(GameObject level, string name, TreasureBox.TreasureBoxType type, float x, float y)
    {
        var go = Child(level, name, x, y);
        var box = go.AddComponent<TreasureBox>();
        box.treasureBoxType = type;
        var collider = go.AddComponent<BoxCollider2D>();
        collider.isTrigger = true;
        collider.size = new Vector2(1.5f, 1.5f);

        var bg = Child(go, "bg", 0, 0);
        AddSprite(bg);
        var lids = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            var lid = Child(go, "lid" + i, i % 2 == 0 ? -0.3f : 0.3f, i < 2 ? 0.3f : -0.3f);
            lid.transform.localScale = new Vector3(0.6f, 0.6f, 1);
            AddSprite(lid);
            lids[i] = lid.transform;
        }
        var logo = Child(go, "logo", 0, 1.2f);
        AddSprite(logo);
        var light = AddSprite(Child(go, "light", 0, 0));
        var mask = Child(go, "lightMask", 0, 1.5f);
        mask.AddComponent<SpriteMask>();
        var icon = AddSprite(Child(go, "icon", 0, -1.2f));
        var iconHp = Child(go, "iconHp", -0.5f, -1.2f);
        AddSprite(iconHp);
        iconHp.SetActive(type == TreasureBox.TreasureBoxType.hp);
        var iconShield = Child(go, "iconShield", -0.5f, -1.2f);
        AddSprite(iconShield);
        iconShield.SetActive(type == TreasureBox.TreasureBoxType.shield);
        var iconText = Child(go, "iconText", 0.5f, -1.2f).AddComponent<TextMesh>();
        var countDown = Child(go, "countDown", 0, 0).AddComponent<TextMesh>();
        // The ad chests start on their cooldown countdown: TreasureBox.Update opens them once it allows.
        countDown.gameObject.SetActive(type != TreasureBox.TreasureBoxType.goldCoin);

        Scenes.Set(box, "lidArr", lids);
        Scenes.Set(box, "bg", bg);
        Scenes.Set(box, "logo", logo);
        Scenes.Set(box, "light", light);
        box.icon = icon;
        Scenes.Set(box, "iconHp", iconHp);
        Scenes.Set(box, "iconShield", iconShield);
        Scenes.Set(box, "iconText", iconText);
        Scenes.Set(box, "lightMask", mask.transform);
        box.countDown = countDown;
    }
}

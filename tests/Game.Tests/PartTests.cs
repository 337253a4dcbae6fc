/*
 * Checks single game parts, some through a full play session run by Play and Engine time steps,
 * others by calling the static Tools helpers directly. Chest tests share OpenChests, which returns
 * the requested chest component from the bottom rest level after a replay. Tests that read
 * PlayerPrefs or Game counters take a baseline first and assert on the change, so earlier values
 * do not matter.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartTests : GameTest
{
    // Dies and plays again, which opens the bottom rest level's chests.
    protected TreasureBox OpenChests(TreasureBox.TreasureBoxType type)
    {
        Play();
        // Hp 0 ends the game at once, and the one-second wait lets the game-over flow run before
        // btnAgain is clicked; Click returns a bool, asserted so a missing button fails here.
        Game.Hp = 0;
        Engine.RunSeconds(1);
        Assert.True(Engine.Click("btnAgain"));
        Engine.RunSeconds(3);
        return Game.levelManager.levelRestD.GetComponent<LevelRest>().GetTreasureBox(type).GetComponent<TreasureBox>();
    }

    [Fact]
    public void Water_wave_grows_with_time()
    {
        Play();
        Material m = UnityEngine.Object.FindObjectsOfType<WaterWave>()[0].GetComponent<SpriteRenderer>().material;
        float d = m.GetFloat("_curWaveDis");
        Engine.RunSeconds(2);
        // Two seconds raise _curWaveDis by 0.6, checked to three decimals, which is a growth of
        // 0.3 per second.
        Assert.Equal(0.6f, m.GetFloat("_curWaveDis") - d, 3);
    }

    [Fact]
    public void Hp_chest_ad_gives_only_its_own_reward()
    {
        TreasureBox hp = OpenChests(TreasureBox.TreasureBoxType.hp);
        // Caps and HP are set after the chests open, so the reward is measured from a known 1 of
        // 3; video count, gold and the level's goldCoinHp pool are read before the touch.
        Game.maxHp = 3;
        Game.Hp = 1;
        int videos = PlayerPrefs.GetInt(Config.Mission.LookAtVideoTimesToday), gold = Game.Gold, pool = Game.levelManager.goldCoinHp;
        Touch(hp);
        // The hp chest adds exactly one HP, pays out the whole goldCoinHp pool and counts one
        // watched video, but leaves the ship's Shield child off.
        Assert.Equal(2, Game.Hp);
        Assert.False(Game.player.transform.Find("Shield").gameObject.activeSelf);
        Assert.Equal(gold + pool, Game.Gold);
        Assert.Equal(videos + 1, PlayerPrefs.GetInt(Config.Mission.LookAtVideoTimesToday));
    }

    [Fact]
    public void Hangar_far_right_shows_last_ship()
    {
        Launch();
        Assert.True(Engine.Click("btnHangar"));
        Engine.RunSeconds(1);
        Transform root = UI<HangarUI>(Config.UIPrefab.HangarUI).transform.Find("root");
        var bar = root.Find("Scrollbar").GetComponent<Scrollbar>();
        // 17 of 19 steps puts the bar near its right end, so the drag runs only a short way past
        // it.
        bar.value = 17 / 19f;
        Engine.RunSeconds(1);
        Engine.Drag(1000, 1100, 100, 1100); // the finger holds the ships past the far right
        Engine.RunSeconds(2);
        // Over-dragging clamps the bar at exactly 1. The panel shows the last ship's size cut to
        // whole numbers: GetShipInfo(19) gives 13.6 by 19.4, shown as 13 and 19.
        Assert.Equal(1, bar.value);
        Assert.Equal("13", root.Find("width").GetComponent<Text>().text);
        Assert.Equal("19", root.Find("height").GetComponent<Text>().text);
        Assert.True(root.Find("hp2").gameObject.activeSelf);
    }

    [Fact]
    public void Rules_GetShipInfo_hp_bands_and_sizes()
    {
        // Each id is paired with its expected MaxHp: 0 gives 1, 1 gives 2, 2 and 7 give 1, 8 and
        // 15 give 2, 16 and 19 give 3.
        int[] ids = { 0, 1, 2, 7, 8, 15, 16, 19 }, hps = { 1, 2, 1, 1, 2, 2, 3, 3 };
        for (int i = 0; i < ids.Length; i++) Assert.Equal(hps[i], Tools.GetShipInfo(ids[i]).MaxHp);
        ShipModel m = Tools.GetShipInfo(19);
        Assert.Equal((13.6f, 19.4f), (m.Width, m.Height));
        Assert.Equal((6f, 8f), (Tools.GetShipInfo(0).Width, Tools.GetShipInfo(0).Height));
    }

    [Fact]
    public void Rules_HexToColor_and_GetTwoColor()
    {
        // Digit pairs become channel bytes over 255 with alpha 1, so FF8000 gives 1, 128/255, 0. A
        // short string throws ArgumentOutOfRangeException and non-hex digits throw
        // FormatException; no fallback colour comes back.
        Assert.Equal(new Color(1, 128 / 255f, 0, 1), Tools.HexToColor("FF8000"));
        Assert.Throws<ArgumentOutOfRangeException>(() => Tools.HexToColor("FF80"));
        Assert.Throws<FormatException>(() => Tools.HexToColor("GG0000"));
        Color[] c = Tools.HexToColor(new[] { "000000", "010000", "020000", "030000", "040000", "050000" });
        // Each test colour differs only in its red byte, so equality identifies the index: six
        // colours with 7 return c[1] then c[4], and five colours with 4 return c[4] then c[1].
        Assert.Equal(new[] { c[1], c[4] }, Tools.GetTwoColor(c, 7));
        Assert.Equal(new[] { c[4], c[1] }, Tools.GetTwoColor(c.Take(5).ToArray(), 4));
    }
}

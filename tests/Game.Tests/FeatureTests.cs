/*
 * End-to-end xUnit checks of game features: each test starts the game with Launch or Play, acts
 * through Engine taps, clicks, drags, key presses and frame or second steps, and then asserts on
 * live game state, PlayerPrefs values, UI objects and the log. Engine.Click returns whether the
 * named button was found and clicked, so it is always wrapped in Assert.True. The static helpers
 * read the current game objects on every use, so they follow whatever the last Launch, Play or
 * Relaunch built. PlayerPrefs are set before Launch to seed gold, and they carry settings across
 * Relaunch. Away blocks the test thread for real time, so the tests that use it take over ten
 * seconds.
 */
using System;
using System.Linq;
using System.Threading;
using SonicBloom.Koreo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Box = TreasureBox.TreasureBoxType;
using Key = Config.PlayerPrefs;
using M = MissionType;

public class FeatureTests : GameTest
{
    /// <summary>
    /// Expression-bodied, so each use reads the player and level manager the game holds at that
    /// moment.
    /// </summary>
    static Transform Ship => Game.player.transform;
    static LevelManager Levels => Game.levelManager;
    /// <summary>
    /// Goes from a rest level through its LevelRest to the chest object of one type and returns
    /// that object's TreasureBox; levelRestD and levelRestT are the rest levels used below.
    /// </summary>
    static TreasureBox Chest(Level rest, Box type) => rest.GetComponent<LevelRest>().GetTreasureBox(type).GetComponent<TreasureBox>();
    /// <summary>
    /// The rating screen as UIManager reports it; the tests expect null once that screen has
    /// closed.
    /// </summary>
    static BaseUI Rating => UIManager.Instance.GetUI(Config.UIPrefab.GreatUI);
    /// <summary>
    /// Text of the TextMesh at a child path of c, such as a chest's iconText showing its coin pool.
    /// </summary>
    static string Label(Component c, string path) => c.transform.Find(path).GetComponent<TextMesh>().text;

    /// <summary>
    /// Taps one fixed screen point and runs a frame so the tap is handled before the next step; in
    /// the invincibility test the first tap leaves the ship vulnerable and each later one flips
    /// invincibility.
    /// </summary>
    static void TapInvincible() { Engine.Tap(990, 1680); Engine.Frame(); }

    /// <summary>
    /// Pauses the app, waits ms of real wall-clock time, then resumes, so code that compares times
    /// across the pause sees the gap; Away(10_100) is just over ten seconds and Away(0) almost
    /// none.
    /// </summary>
    static void Away(int ms) { Engine.ApplicationPause(true); Thread.Sleep(ms); Engine.ApplicationPause(false); }

    /// <summary>
    /// Waits half a second after the click before fetching the hangar screen.
    /// </summary>
    static HangarUI OpenHangar() { Assert.True(Engine.Click("btnHangar")); Engine.RunSeconds(0.5f); return UI<HangarUI>(Config.UIPrefab.HangarUI); }

    // Drags the scrollbar near ship i; it snaps.
    static void Browse(HangarUI hangar, int i) { hangar.transform.Find("root/Scrollbar").GetComponent<Scrollbar>().value = i / 19f + 0.01f; Engine.RunSeconds(0.5f); }

    /// <summary>
    /// Ship 8 has 2 HP, so one unshielded hit later still leaves the run going.
    /// </summary>
    [Fact]
    public void Invincibility_toggle_breaks_obstacles_and_drains_energy()
    {
        Play(ship: 8); // 2 HP: a hit leaves it in play
        var ship = Game.player;
        // Only the second tap makes the ship invincible, and that also turns its collider into a
        // trigger.
        TapInvincible();
        Assert.False(ship.invincible || ship.GetComponent<PolygonCollider2D>().isTrigger);
        TapInvincible();
        Assert.True(ship.invincible && ship.GetComponent<PolygonCollider2D>().isTrigger);
        var block = Levels.currLevel.transform.Find("obstacle_1");
        float energy = Game.Energy;
        Touch(block);
        // After 58 frames the touched obstacle must be inactive with HP still full, and 0.5 energy
        // must be gone (compared to two decimals).
        Engine.RunFrames(58);
        Assert.Equal((false, Game.maxHp), (block.gameObject.activeSelf, Game.Hp));
        Assert.Equal(energy - 0.5f, Game.Energy, 2);
        TapInvincible();
        ship.rigidbody.velocity = Vector2.zero;
        Touch(Levels.currLevel.transform.Find("obstacle_2"), 0.1f); // no longer invincible: it hurts
        Assert.Equal((false, false, Game.maxHp - 1), (ship.invincible, Game.gameOver, Game.Hp));
        // Left on for four seconds, invincibility must drain energy to exactly 0 and then switch
        // both itself and its toggle off.
        TapInvincible();
        Engine.RunSeconds(4);
        Assert.False(ship.invincible || Game.gameUI.togInvincible.isOn);
        Assert.Equal(0, Game.Energy);
    }

    [Fact]
    public void Chests_pool_coins_and_give_hp_or_shield_after_an_ad()
    {
        Play(ship: 8); // 2 HP
        var rest = Levels.levelRestD;
        // Both coin pools start at 20, and the hp chest's label shows its pool.
        Assert.Equal((20, 20), (Levels.goldCoinHp, Levels.goldCoinShield));
        Assert.Equal("20", Label(Chest(rest, Box.hp), "iconText"));
        TapInvincible();
        // With the ship moved down to y -40 for a frame, btnAgain must be clickable; 2.5 seconds
        // after that click, one obstacle hit takes HP to 1.
        Ship.position = new Vector3(0, -40);
        Engine.Frame();
        Assert.True(Engine.Click("btnAgain"));
        Engine.RunSeconds(2.5f);
        Touch(Levels.currLevel.transform.Find("obstacle_1"), 0.1f);
        Assert.Equal(1, Game.Hp);
        int gold = Game.Gold;
        // The hp chest heals 1 to 2, pays its whole 20-coin pool and leaves that pool at 0.
        Touch(Chest(rest, Box.hp));
        Assert.Equal((2, gold + 20, 0), (Game.Hp, Game.Gold, Levels.goldCoinHp));
        var countDown = Chest(rest, Box.shield).countDown;
        // The shield chest shows a countdown whose text equals lastRewardPlaySpan; dating the last
        // reward play 200 seconds back must hide it on the next frame.
        Assert.Equal((true, SDKManager.Instance.lastRewardPlaySpan.ToString()), (countDown.gameObject.activeSelf, countDown.text));
        SDKManager.Instance.lastRewardPlayTime = DateTime.Now.AddSeconds(-200);
        Engine.Frame();
        Assert.False(countDown.gameObject.activeSelf);
        Touch(Chest(rest, Box.shield));
        // gold + 40 is 20 from each pool, and the ship's Shield child turns on.
        Assert.Equal((true, gold + 40), (Ship.Find("Shield").gameObject.activeSelf, Game.Gold));
        // The coin chest pays once, and again after a boss clear.
        Touch(Chest(rest, Box.goldCoin));
        // Both pools were emptied above, so 20 and 20 after two touches means the coin chest paid
        // 20 into each pool only once.
        Touch(Chest(rest, Box.goldCoin));
        Assert.Equal((20, 20), (Levels.goldCoinHp, Levels.goldCoinShield));
        // Touching the boss level's end line and moving up clears it, taking the level index to 2;
        // the coin chest then pays again: 20 + 20 = 40 per pool.
        Touch(Levels.bossLevel.transform.Find("EndLine"), -0.2f);
        Game.player.rigidbody.velocity = new Vector2(0, 5);
        Engine.RunSeconds(0.5f);
        Assert.Equal(2, Levels.currLevelIndex);
        Touch(Chest(rest, Box.goldCoin));
        Assert.Equal((40, 40), (Levels.goldCoinHp, Levels.goldCoinShield));
    }

    [Fact]
    public void Hangar_sells_rewards_and_selects_ships()
    {
        // 600 gold covers ship 8 at 500 but not a 6000-coin ship.
        PlayerPrefs.SetInt(Key.Gold, 600);
        Launch();
        var hangar = OpenHangar();
        Text T(string name) => hangar.transform.Find("root/" + name).GetComponent<Text>();
        // A swipe across the screen's middle from a ship; inertia carries it on (dx -560: 7 ships on), then it snaps.
        void Swipe(float dx) { Engine.Drag(540 - dx / 2, 1100, 540 + dx / 2, 1100); Engine.RunSeconds(3); }
        // These swipes reach a ship priced 6000; clicking buy must fail and log the
        // not-enough-gold message.
        Swipe(-800); Swipe(-640);
        Assert.Equal("6000", T("btnBuy/value").text);
        Assert.True(Engine.Click("btnBuy"));
        Engine.Frame();
        Assert.Contains(log, l => l.EndsWith("金币不足"));
        Swipe(800); Swipe(560);
        // btnGreat grants ship 1 only after more than ten seconds away: after Away(0) the HaveShip
        // key for ship 1 is still 0, after Away(10_100) it is 1.
        Assert.True(Engine.Click("btnGreat"));
        Away(0);
        Assert.Equal(0, PlayerPrefs.GetInt(Key.HaveShip + 1));
        Away(10_100);
        Assert.Equal(1, PlayerPrefs.GetInt(Key.HaveShip + 1));
        // Seven ships on from ship 1 is ship 8; its size labels are the sprite's pixel size
        // divided by 10 in integer division, so a 257-pixel-wide sprite shows 25, and two of the
        // three hp icons are on.
        Swipe(-560);
        var sprite = Resources.Load<Sprite>("Images/Ship/Ship8-1").texture;
        Assert.Equal(((sprite.width / 10).ToString(), (sprite.height / 10).ToString()), (T("width").text, T("height").text));
        Assert.Equal(2, Enumerable.Range(0, 3).Count(i => hangar.transform.Find("root/hp" + i).gameObject.activeSelf));
        Assert.True(Engine.Click("btnBuy"));
        // Buying ship 8 at 500 leaves 600 - 500 = 100 and marks it owned.
        Assert.Equal((100, 1), (Game.Gold, PlayerPrefs.GetInt(Key.HaveShip + 8)));
        // Selecting the owned ship gives the player its sprite and closes the hangar.
        Assert.True(Engine.Click("ship8"));
        Assert.Equal("Ship8-1", Game.player.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(hangar.gameObject.activeSelf);
    }

    [Fact]
    public void Five_levels_without_dying_meet_goals_and_pay_the_shown_coins()
    {
        Play();
        // Each pass puts the ship 0.1 under the current boss level's EndLine and then 2 above it,
        // one frame each, so the line is crossed; five passes clear five levels.
        for (int i = 0; i < 5; i++)
        {
            var end = Levels.bossLevel.transform.Find("EndLine").position;
            Ship.position = end - new Vector3(0, 0.1f);
            Engine.Frame();
            Ship.position = end + new Vector3(0, 2);
            Engine.Frame();
        }
        var missions = UI<MissionUI>(Config.UIPrefab.MissionUI);
        // The mission screen must open on its own and pause the game.
        Assert.True(missions.gameObject.activeSelf && Config.Setting.Pause);
        string shown = missions.dic_mission[M.CrossLevelDontDeadType].transform.Find("txtMoney").GetComponent<Text>().text;
        int gold = Game.Gold;
        // Claiming must pay the 100 shown on the row and move that mission's step from 0 to 1.
        Assert.True(Engine.Click("btMession"));
        Engine.RunSeconds(3);
        Assert.Equal(("100", gold + 100), (shown, Game.Gold));
        Assert.Equal(1, PlayerPrefs.GetInt(Config.Mission.CrossLevelDontDeadTypeIndex));
        // The fifth cleared level is level 5: its goal is met too.
        Assert.Equal(1, PlayerPrefs.GetInt(Config.Mission.PlayerLevelTypeIndex));
    }

    [Fact]
    public void Five_stars_and_great_pay_100_after_ten_seconds_away()
    {
        Play();
        UIManager.Instance.OpenUI(Config.UIPrefab.GreatUI); // as at level 15
        Assert.True(Engine.Click("star5"));
        Engine.RunSeconds(1.5f);
        // The store page request must appear in the log, and the game is stored as rated.
        Assert.True(Engine.Click("bt_great"));
        Assert.Contains(log, l => l.Contains("play.google.com"));
        Assert.Equal(1, PlayerPrefs.GetInt(Key.IsGread));
        int gold = Game.Gold;
        // Just over ten seconds away, plus 2.5 seconds, closes the rating screen and pays 100.
        Away(10_100);
        Engine.RunSeconds(2.5f);
        Assert.Equal((null, gold + 100), (Rating, Game.Gold));
    }

    [Fact]
    public void Tracks_chain_and_events_colour_levels_and_bars()
    {
        Play();
        var source = Game.musicManager.musicSource;
        // Counts frames until the clip name changes; the first call only lines up with a track
        // start, so the next call measures one whole track.
        int Change() { string n = source.clip.name; int f = 0; for (; source.clip.name == n; f++) Engine.Frame(); return f; }
        Change();
        string track = source.clip.name;
        // A track must last its length × 60 frames, so a 30-second clip takes 1800.
        Assert.Equal((int)(source.clip.length * 60), Change());
        // The next track comes from the last digit: Song01 goes to Song02, Song02 to Song03, and
        // Song03 back to Song01.
        Assert.Equal("Song0" + (int.Parse(track[^1..]) % 3 + 1), source.clip.name);
        var block = Levels.currLevel.transform.Find("obstacle_0").GetComponent<SpriteRenderer>();
        var bar = UI<MusicUI>(Config.UIPrefab.MusicUI).transform.Find("root/bar0").GetComponent<Image>();
        Color before = block.color;
        // The Koreographer event named after the playing clip plus Track must change the scene
        // colour.
        Koreographer.Instance.SendEvent(source.clip.name + "Track");
        Color now = Game.gameScene.GetCurrColor();
        Assert.NotEqual(before, now);
        // The three-argument Color drops the block's and bar's own alpha, so only their red, green
        // and blue must match the new colour.
        Assert.Equal(new[] { now, now }, new[] { block.color, bar.color }.Select(c => new Color(c.r, c.g, c.b)));
        Assert.True(bar.gameObject.activeSelf);
    }

    [Fact]
    public void Pause_keeps_velocity_and_settings_mute_music_and_voice()
    {
        Play();
        TapInvincible();
        Engine.PressKey(KeyCode.D);
        Engine.Frame();
        var body = Game.player.rigidbody;
        var (v, p) = (body.velocity, Ship.position);
        Assert.NotEqual(Vector2.zero, v);
        Assert.True(Engine.Click("btnPause"));
        Engine.RunSeconds(1);
        // After a second in pause the body is at rest and the ship has not moved.
        Assert.Equal((true, Vector2.zero, p), (Config.Setting.Pause, body.velocity, Ship.position));
        Engine.Tap(540, 1100);
        Engine.Frame();
        Engine.Tap(540, 900);
        Engine.Frame();
        bool Muted() => Game.musicManager.musicSource.mute && Game.musicManager.voiceSource.mute;
        // After the two taps on the pause screen, both the music and voice sources must be muted.
        Assert.True(Muted());
        Assert.True(Engine.Click("btnSettingClose"));
        // Closing settings unpauses and gives the body back the velocity it had before the pause.
        Assert.Equal((false, v), (Config.Setting.Pause, body.velocity));
        Relaunch();
        // The mute must survive Relaunch, so it is stored.
        Assert.True(Muted());
    }

    [Fact]
    public void Rating_low_stars_close_no_stores_the_day_short_visit_pays_nothing()
    {
        Play();
        void Rate(int stars)
        {
            Engine.Frame();
            UIManager.Instance.OpenUI(Config.UIPrefab.GreatUI);
            Assert.True(Engine.Click("star" + stars));
            Engine.RunSeconds(1.5f);
        }
        Rate(3);
        // Three stars closes the screen and still marks the game as rated.
        Assert.Equal((null, 1), (Rating, PlayerPrefs.GetInt(Key.IsGread)));
        PlayerPrefs.SetInt(Key.IsGread, 0);
        Rate(4);
        Assert.True(Engine.Click("bt_no"));
        // Four stars followed by no stores today's day of the month and leaves the game unrated.
        Assert.Equal((DateTime.Now.Day, 0), (PlayerPrefs.GetInt(Key.LastGreadDay), PlayerPrefs.GetInt(Key.IsGread)));
        Rate(5);
        int gold = Game.Gold;
        Assert.True(Engine.Click("bt_great"));
        Away(0);
        Engine.Frame();
        // Great followed by a zero-length absence pays nothing, though the screen closes.
        Assert.Equal((null, gold), (Rating, Game.Gold));
    }

    [Fact]
    public void Hangar_price_bands_and_a_purchase_with_exactly_the_price()
    {
        PlayerPrefs.SetInt(Key.Gold, 200);
        Launch();
        var hangar = OpenHangar();
        // Each pair is the first and last index of a price band: ships 0 to 7 cost 200, 8 to 10
        // cost 500, and so on up to 6000 for 18 and 19; index 20 costs 0.
        Assert.Equal(new[] { 200, 200, 500, 500, 1000, 1000, 1500, 1500, 3000, 3000, 6000, 6000, 0 },
            new[] { 0, 7, 8, 10, 11, 13, 14, 15, 16, 17, 18, 19, 20 }.Select(hangar.GetCost));
        Browse(hangar, 5);
        Assert.True(Engine.Click("btnBuy"));
        // With exactly 200 gold, buying ship 5 leaves 0 and marks it owned.
        Assert.Equal((0, 1), (Game.Gold, PlayerPrefs.GetInt(Key.HaveShip + 5)));
    }

    [Fact]
    public void Mission_rewards_by_type_and_step()
    {
        Launch();
        Func<M, int, int> pay = UI<MissionUI>(Config.UIPrefab.MissionUI).GetMoney;
        // Payouts for chosen (type, step) pairs; CrossLevelDontDead at step 2 pays the 200 that
        // the claims test below relies on.
        Assert.Equal(new[] { 100, 200, 100, 600, 100, 50 }, new[] {
            pay(M.CrossLevelDontDeadType, 0), pay(M.CrossLevelDontDeadType, 2), pay(M.PlayerLevelType, 0),
            pay(M.PlayerLevelType, 10), pay(M.RandomMissionType, 3), pay(M.ShareType, 3) });
    }

    [Fact]
    public void Mission_claims_close_together_both_pay_and_a_claim_at_the_cap_retires()
    {
        Launch();
        var missions = UI<MissionUI>(Config.UIPrefab.MissionUI);
        for (int i = 0; i < 10; i++) SDKManager.Instance.applovinSDK.ShowRewardAds();
        missions.MissionSuccess(ShareType.Share);
        int gold = Game.Gold;
        Assert.True(Engine.Click("btMession"));
        Engine.RunSeconds(2);
        Assert.True(Engine.Click("btMession")); // before the first row's list rebuild
        Engine.RunSeconds(3);
        // The two close claims must both pay, 150 in all.
        Assert.Equal(gold + 100 + 50, Game.Gold);
        PlayerPrefs.SetInt(Config.Mission.CrossLevelDontDeadTypeIndex, 2);
        missions.Refresh();
        Assert.True(Engine.Click("btMession"));
        Engine.RunSeconds(3);
        // With the CrossLevelDontDead step set to 2 and the screen refreshed, the next claim pays
        // 200, so 150 + 200 = 350 in all; that claim is at the cap, so the mission leaves
        // dic_mission.
        Assert.Equal(gold + 350, Game.Gold);
        Assert.False(missions.dic_mission.ContainsKey(M.CrossLevelDontDeadType));
    }

    [Fact]
    public void Music_with_no_unlocked_count_stays_on_the_first_track()
    {
        Launch();
        var music = Game.musicManager;
        string[] Tracks(int unlocked)
        {
            PlayerPrefs.SetInt(Key.HaveMusicCount, unlocked);
            // Ten PlayBGM calls, reduced to their distinct clip names in order, show which tracks
            // can play at a given unlocked count.
            return Enumerable.Range(0, 10).Select(_ => { music.PlayBGM(); return music.musicSource.clip.name; }).Distinct().OrderBy(n => n).ToArray();
        }
        Assert.Equal(new[] { "Song01" }, Tracks(0));
    }

    [Fact]
    public void Coin_chest_pools_stop_at_100()
    {
        Play();
        var top = Levels.levelRestT;
        Levels.goldCoinHp = 90;
        Touch(Chest(top, Box.goldCoin));
        // 90 + 20 would be 110, but the hp pool stops at 100; the shield pool goes from 20 to 40,
        // and the hp chest's label follows its pool.
        Assert.Equal((100, 40), (Levels.goldCoinHp, Levels.goldCoinShield));
        Assert.Equal("100", Label(Chest(top, Box.hp), "iconText"));
    }
}

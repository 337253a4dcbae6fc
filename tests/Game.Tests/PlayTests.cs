/*
 * Runs end-to-end play scenarios: each launches or plays the game, steps simulated time through
 * Engine, then asserts on the shared Game, LevelManager, PlayerPrefs and UI state. Short helpers
 * return the ship, the level manager and the boss level, check whether a UI or child object is
 * active and read integer prefs. PlayShip chooses a ship and waits out the start sprint. Put stops
 * the ship and touches it to an object, which is how most tests trigger props, obstacles and end
 * lines. Rule_ tests set state directly and check one rule each.
 */
using System;
using System.Linq;
using I2.Loc;
using UnityEngine;
using Xunit;
using M = Config.Mission;
using P = Config.PlayerPrefs;
using U = Config.UIPrefab;

public class PlayTests : GameTest
{
    /// <summary>
    /// These are read on every use, so after a replay or level change they return the current
    /// objects, not ones destroyed earlier.
    /// </summary>
    static Player Ship => Game.player;
    static LevelManager Levels => Game.levelManager;
    static Transform Boss => Levels.bossLevel.transform;

    /// <summary>
    /// The null-conditional makes a UI that was never opened count as closed instead of throwing.
    /// </summary>
    static bool IsOpen(string path) => UIManager.Instance.GetUI(path)?.gameObject.activeSelf == true;
    static bool Active(Transform ui, string child) => ui.Find(child).gameObject.activeSelf;
    static int Pref(string key) => PlayerPrefs.GetInt(key);

    // Plays with this ship selected, past the start sprint (the ship then falls from about y 56).
    void PlayShip(int ship)
    {
        Play(ship: ship);
        Engine.RunSeconds(4);
    }

    // Just above an obstacle's centre the ship is pushed out on top of it and stays in contact.
    static void Put(Transform t, float dy = 0)
    {
        // With velocity zeroed first, the result of the touch does not depend on how the ship was
        // moving before.
        Ship.rigidbody.velocity = Vector2.zero;
        Touch(t, dy);
    }

    [Fact]
    public void Launch_fades_into_game_with_first_run_defaults()
    {
        // The system language is set before Launch so first-run setup picks French for
        // localisation.
        Application.systemLanguage = SystemLanguage.French;
        Launch(1.5f);
        Assert.NotNull(GameManager.Instance);
        Assert.NotNull(UIManager.Instance.transform.Find("BlackUI(Clone)"));
        Engine.RunSeconds(4);
        Assert.Null(UIManager.Instance.transform.Find("BlackUI(Clone)"));
        // A first run owns ships 0, 2, 3 and 4 of the first six, unlocks 3 music tracks and turns
        // music and voice on; the mission UI is built hidden with four missions.
        Assert.Equal(new[] { 1, 0, 1, 1, 1, 0 }, Enumerable.Range(0, 6).Select(i => Pref(P.HaveShip + i)));
        Assert.Equal(3, Pref(P.HaveMusicCount));
        Assert.Equal((1, 1), (Pref(Config.SettingName.Music), Pref(Config.SettingName.Voice)));
        Assert.False(Game.musicManager.musicSource.mute || Game.musicManager.voiceSource.mute);
        Assert.Equal("French", LocalizationManager.CurrentLanguage);
        var missions = UI<MissionUI>(U.MissionUI);
        Assert.Equal(4, missions.dic_mission.Count);
        Assert.False(missions.gameObject.activeSelf);
    }

    [Fact]
    public void First_play_builds_the_teaching_level_and_sprints_invincible()
    {
        // With teaching not yet recorded, Start loads level index 0, the teaching level, shows its
        // UI and sets teached to 1.
        Launch();
        Assert.True(Engine.Click("btnStart"));
        Engine.RunFrames(2);
        Assert.Equal(0, Levels.currLevelIndex);
        Assert.True(IsOpen(U.LevelTeachUI));
        Assert.Equal(1, Pref(Config.SettingName.teached));
        // The four level pieces are stacked 40 apart: bottom rest at 0, current at 40, boss at 80,
        // top rest at 120.
        Assert.Equal(new[] { 0f, 40, 80, 120 }, new[] { Levels.levelRestD, Levels.currLevel, Levels.bossLevel, Levels.levelRestT }.Select(l => l.transform.position.y));
        // The sprint starts at upward speed 10 while invincible. Energy is below its max at two
        // seconds; by six seconds invincibility is over and energy is 0.
        Assert.True(Ship.invincible);
        Assert.Equal(10, Ship.rigidbody.velocity.y);
        Engine.RunSeconds(2);
        Assert.Equal((1, 1), (Game.maxHp, Game.Hp)); // ship 0
        Assert.True(Game.Energy < Game.maxEnergy);
        Engine.RunSeconds(4);
        Assert.False(Ship.invincible);
        Assert.Equal(0, Game.Energy);
    }

    [Fact]
    public void Steer_with_keys_and_taps_speeds_clamped()
    {
        Play();
        Engine.RunSeconds(4);
        Assert.False(Ship.invincible);
        // Vx applies one input, waits two frames and returns the horizontal speed. A, left arrow
        // and a tap left of centre steer left; D, right arrow and a tap right of centre steer
        // right.
        float Vx(Action input) { input(); Engine.RunFrames(2); return Ship.rigidbody.velocity.x; }
        Assert.True(Vx(() => Engine.PressKey(KeyCode.A)) < 0);
        Assert.True(Vx(() => Engine.PressKey(KeyCode.D)) > 0);
        Assert.True(Vx(() => Engine.PressKey(KeyCode.LeftArrow)) < 0);
        Assert.True(Vx(() => Engine.PressKey(KeyCode.RightArrow)) > 0);
        Assert.True(Vx(() => Engine.Tap(200, 960)) < 0);
        Assert.True(Vx(() => Engine.Tap(880, 960)) > 0);
        // Eight right presses in a row saturate the speed: velocity ends at exactly (5, 5), so the
        // clamp limits both axes.
        for (int i = 0; i < 8; i++) { Engine.PressKey(KeyCode.D); Engine.RunFrames(1); }
        Engine.RunFrames(1);
        Assert.Equal(new Vector2(5, 5), Ship.rigidbody.velocity);
    }

    [Fact]
    public void Hurt_takes_shield_then_hp_until_game_over()
    {
        PlayShip(8); // 2 HP
        // A streak of 3 is stored so the last assert can show that game over resets it to 0.
        PlayerPrefs.SetInt(M.CrossLevelCountDontDead, 3);
        // The shield prop is taken first, so the first obstacle hit only removes the shield and HP
        // stays 2.
        Put(Levels.currLevel.transform.Find("prop_Shield"));
        Assert.True(Active(Ship.transform, "Shield"));
        Put(Boss.Find("obstacle_0"), 0.1f);
        Assert.False(Active(Ship.transform, "Shield"));
        Assert.Equal(2, Game.Hp);
        // Taps fly it up off this bar, past the blink; with no more input it flies on into the underside of the
        // bar above, and taps then keep it pressed there.
        int Taps(int n) { for (int i = 0; i < n; i++) { Engine.PressKey(i % 2 == 0 ? KeyCode.A : KeyCode.D); Engine.RunSeconds(0.1f); } return Game.Hp; }
        // Thirteen alternating presses 0.1 s apart keep HP at 2; in the half second after them the
        // bar above costs one HP.
        Assert.Equal(2, Taps(13));
        Engine.RunSeconds(0.5f);
        Assert.Equal(1, Game.Hp);
        Assert.True(Ship.GetComponent<SpriteRenderer>().color.a < 1); // blinks
        // HP stays 1 through the first six taps while the ship blinks, then drops to 0 during the
        // next six.
        Assert.Equal(1, Taps(6));
        Assert.Equal(0, Taps(6));
        // Game over opens the death effect, switches the game UI to hideUI and resets the no-death
        // streak.
        Assert.True(Game.gameOver);
        Assert.True(IsOpen(U.DeadEffectUI));
        Assert.True(Active(UI<GameUI>(U.GameUI).transform, "hideUI"));
        Assert.Equal(0, Pref(M.CrossLevelCountDontDead));
    }

    [Fact]
    public void Play_again_after_falling_out()
    {
        PlayShip(8);
        // With no shield, one obstacle hit leaves 1 HP; the ship then drops below the camera,
        // which alone ends the game.
        Put(Boss.Find("obstacle_0"), 0.1f);
        Assert.Equal(1, Game.Hp);
        Engine.RunSeconds(5);
        Assert.True(Game.gameOver); // fell below the camera
        Level old = Levels.currLevel;
        // The last interstitial is backdated by more than its span so the replay shows one.
        SDKManager.Instance.lastAdvertisingPlayTime = DateTime.Now.AddSeconds(-SDKManager.Instance.lastAdvertisingPlaySpan - 1);
        Assert.True(Engine.Click("btnAgain"));
        Engine.RunFrames(1);
        // The replay puts the ship back at the birth point with full HP and destroys the old
        // level, which Unity's overloaded == reports as null.
        Assert.Equal(new Vector3(0, Levels.birthPoint.position.y, 0), Ship.transform.position);
        Assert.Equal(2, Game.Hp);
        Assert.True(old == null);
        Assert.Equal(40, Levels.currLevel.transform.position.y);
        // The rest level text counts attempts: level 1, try 2.
        Assert.Equal("LEVEL 1  TRY 2", Levels.levelRestD.levelText.GetComponent<TextMesh>().text);
        Assert.Equal(190, SDKManager.Instance.lastAdvertisingPlaySpan); // an interstitial played
        // For about 1.8 seconds the ship holds at the birth point; by 2.1 seconds it is in play
        // and the game is still running.
        Engine.RunSeconds(1.8f);
        Assert.Equal(Levels.birthPoint.position.y, Ship.transform.position.y);
        Engine.RunSeconds(0.3f);
        Assert.False(Game.gameOver);
        // Steers again; a side wall stops it on the field.
        float Steer(KeyCode key) { for (int i = 0; i < 40; i++) { Engine.PressKey(key); Engine.RunSeconds(0.1f); } return Ship.transform.position.x; }
        Assert.InRange(Steer(KeyCode.A), -Scenes.HalfWidth, -3);
        Assert.InRange(Steer(KeyCode.D), 3, Scenes.HalfWidth);
        Assert.False(Game.gameOver);
    }

    [Fact]
    public void Clear_a_level_and_fly_on_from_the_bottom_rest_level()
    {
        // Play skips teaching, so play starts at level 1.
        Play();
        Assert.Equal(1, Levels.currLevelIndex);
        Put(Levels.currLevel.transform.Find("prop_Gold"));
        // Gold taken during a level raises Game.Gold at once but is written to the Gold pref only
        // when the level is cleared.
        Assert.True(Game.Gold > 0);
        Assert.Equal(0, Pref(P.Gold));
        // An offset of -0.2 puts the ship just below the EndLine; five frames let the level switch
        // run. The next boss is Boss_2 and the top rest level reads level 2, try 1.
        Put(Boss.Find("EndLine"), -0.2f);
        Engine.RunFrames(5);
        Assert.Equal(2, Levels.currLevelIndex);
        Assert.StartsWith("Boss_2", Levels.bossLevel.name);
        Assert.Equal(Game.Gold, Pref(P.Gold));
        Assert.Equal("LEVEL 2  TRY 1", Levels.levelRestT.levelText.GetComponent<TextMesh>().text);
        // Crossing the top rest EndLine brings the ship to between y 40 and 42, the current
        // level's height.
        Put(Levels.levelRestT.transform.Find("EndLine"), -0.2f);
        Engine.RunFrames(5);
        Assert.InRange(Ship.transform.position.y, 40, 42);
        Engine.RunSeconds(1);
        Assert.False(Game.gameOver);
        while (Resources.Load<GameObject>(Config.Path.Level + (Levels.currLevelIndex + 1)) != null) Levels.currLevelIndex++;
        Put(Boss.Find("EndLine"), -0.2f);
        Engine.RunFrames(5);
        Assert.Equal(1, Levels.currLevelIndex); // none after the last level
    }

    [Fact]
    public void Props_gold_hp_energy_shield_headlight_and_attraction()
    {
        PlayShip(8);
        Transform coin = Boss.Find("prop_Gold"), hp = Boss.Find("prop_HP");
        int gold = Game.Gold;
        // Two units below the coin is close enough for attraction: within 0.3 s the coin is
        // destroyed, 5 gold is added and a coin(Clone) effect appears on the game UI.
        Put(coin, -2); // beside it: the coin comes to the ship
        Engine.RunSeconds(0.3f);
        Assert.True(coin == null);
        Assert.Equal(gold + 5, Game.Gold);
        Assert.NotNull(UI<GameUI>(U.GameUI).transform.Find("coin(Clone)"));
        Put(hp);
        // At full HP the HP prop is not taken. After HP is lowered to 1, touching it again
        // restores HP to 2.
        Assert.True(hp != null); // at full HP it stays
        Assert.Equal(2, Game.Hp);
        Game.Hp = 1;
        Put(hp, -2);
        Put(hp);
        Assert.Equal(2, Game.Hp);
        Put(Boss.Find("prop_Energy"));
        Assert.Equal(1, Game.Energy);
        Put(Boss.Find("prop_Shield"));
        Assert.True(Active(Ship.transform, "Shield"));
        // The headlight starts fully transparent, and the light prop gives it a visible alpha.
        Assert.True(Ship.dynamicLight.LightColor.a <= 0);
        Put(Boss.Find("prop_Light"));
        Assert.True(Ship.dynamicLight.LightColor.a > 0);
    }

    [Fact]
    public void Rule_new_version_keeps_only_gold_and_new_day_needs_a_later_date()
    {
        Launch();
        // An older saved version makes relaunch wipe progress except gold, then store the current
        // application version.
        PlayerPrefs.SetString(Config.Game.Version, "0.9");
        PlayerPrefs.SetInt(P.Gold, 120);
        PlayerPrefs.SetInt(P.HaveShip + 7, 1);
        Relaunch();
        Assert.Equal(120, Pref(P.Gold));
        Assert.Equal(0, Pref(P.HaveShip + 7));
        Assert.Equal(Application.version, PlayerPrefs.GetString(Config.Game.Version));
        // Dates are packed as year times 10000 plus month times 100 plus day. Today - 1 is only
        // compared as earlier, so it need not be a real calendar date.
        int today = DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
        PlayerPrefs.SetInt(P.PlayDate, today);
        PlayerPrefs.SetInt(M.LookAtVideoTimesToday, 3);
        PlayerPrefs.SetInt(M.CollectGoldCoinToday, 3);
        PlayerPrefs.SetInt(M.CrossLevelCountDontDead, 3);
        Relaunch();
        // On the same day the daily video and gold counters survive, but the no-death streak
        // resets on every launch.
        Assert.Equal((3, 3), (Pref(M.LookAtVideoTimesToday), Pref(M.CollectGoldCoinToday))); // the saved gold is not today's
        Assert.Equal(0, Pref(M.CrossLevelCountDontDead));
        // An earlier saved date starts a new day: the counters reset and the old date moves to
        // LastPlayDate.
        PlayerPrefs.SetInt(P.PlayDate, today - 1);
        Relaunch();
        Assert.Equal(0, Pref(M.LookAtVideoTimesToday));
        Assert.Equal(today - 1, Pref(P.LastPlayDate));
    }

    [Fact]
    public void Rule_hp_cap_game_over_at_0_energy_cap_todays_gold()
    {
        Play();
        // The setters clamp: Hp 5 stays 1, the default ship's max, and Energy 9 becomes maxEnergy.
        Game.Hp = 5;
        Assert.Equal(1, Game.Hp);
        Game.Energy = 9;
        Assert.Equal(Game.maxEnergy, Game.Energy);
        PlayerPrefs.SetInt(M.CollectGoldCoinToday, 0);
        int gold = Game.Gold;
        // Today's gold counts only increases: +15 then down to +5 leaves 15, not 5 or 25.
        Game.Gold = gold + 15;
        Game.Gold = gold + 5;
        Assert.Equal(15, Pref(M.CollectGoldCoinToday));
        Assert.False(Game.gameOver);
        // Hp reaching 0 ends the game inside the setter, with no frame step.
        Game.Hp = 0;
        Assert.True(Game.gameOver);
    }

    [Fact]
    public void Rule_ship_off_the_side_of_the_view_is_game_over()
    {
        Play();
        // HalfWidth + 3 puts the ship past the side of the view at camera height; one frame is
        // enough for game over.
        Ship.transform.position = new Vector3(Scenes.HalfWidth + 3, Camera.main.transform.position.y);
        Engine.Frame();
        Assert.True(Game.gameOver);
    }

    [Fact]
    public void Rule_mission_thresholds_streak_5_and_10_level_goals_at_multiples_of_5()
    {
        Play();
        void Check(int level) { Levels.currLevelIndex = level; Levels.CheckMission(); }
        int Streak() => Pref(M.CrossLevelDontDeadTypeIndex);
        int Goal() => Pref(M.PlayerLevelTypeIndex);
        // Each check adds one to the streak. From 3, level 4 makes 4 with no goal; level 5 makes
        // 5, reaching the first streak goal and the first level goal together.
        PlayerPrefs.SetInt(M.CrossLevelCountDontDead, 3);
        Check(4);
        Assert.Equal((0, 0), (Streak(), Goal()));
        Check(5);
        Assert.Equal((1, 1), (Streak(), Goal()));
        Check(6); // streaks 6 and 7 of 10; levels 6 and 12 are no goals
        Check(12);
        Assert.Equal((1, 1), (Streak(), Goal()));
        // From 9, the check at level 10 makes the streak 10, so both goal indexes reach 2.
        PlayerPrefs.SetInt(M.CrossLevelCountDontDead, 9);
        Check(10);
        Assert.Equal((2, 2), (Streak(), Goal()));
    }

    [Fact]
    public void Rule_rating_prompt_at_level_15_once_a_day()
    {
        Play();
        // Only the day of the month is stored, so a matching day blocks the prompt. Resetting it
        // to 0 lets NewLevel step from 14 to 15 and open GreatUI.
        PlayerPrefs.SetInt(P.LastGreadDay, DateTime.Now.Day);
        Levels.currLevelIndex = 14;
        Levels.NewLevel();
        Assert.False(IsOpen(U.GreatUI));
        PlayerPrefs.SetInt(P.LastGreadDay, 0);
        Levels.currLevelIndex = 14;
        Levels.NewLevel();
        Assert.Equal(15, Levels.currLevelIndex);
        Assert.True(IsOpen(U.GreatUI));
    }
}

/*
 * Covers services around play: screen sharing, ad bookkeeping and session analytics, the tutorial
 * prompt, the gold-coin bonus stage, UIManager's open, close and destroy paths, and many small
 * scene parts. Helpers give the ask dialog path, the SDK singleton and a mission row looked up by
 * MissionType. Tests drive the same singletons that gameplay uses and assert on their fields and
 * on the log lines that GameTest collects.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
    static string Ask => Config.UIPrefab.AskUI;
    static SDKManager Sdk => SDKManager.Instance;
    static Mission Row(MissionType t) => UI<MissionUI>(Config.UIPrefab.MissionUI).dic_mission[t].GetComponent<Mission>();

    [Fact]
    public void Share_captures_screen_and_completes_share_mission()
    {
        Play();
        Assert.True(Engine.Click("btnShare"));
        Engine.RunFrames(3); // the capture is written a frame later, then shared
        // The capture is saved as share.png under dataPath, and sharing completes the share
        // mission: the mission UI opens with that row's button enabled.
        Assert.True(File.Exists(Path.Combine(dataPath, "share.png")));
        Assert.True(UI<MissionUI>(Config.UIPrefab.MissionUI).gameObject.activeSelf);
        Assert.True(Row(MissionType.ShareType).btMession.interactable);
    }

    [Fact]
    public void Ads_count_grow_spans_reload_and_analytics_follow_pause()
    {
        Launch();
        // A reward ad and an interstitial each count as a video watched today, 2 in all. Each show
        // lengthens its span, the reward span to 100 and the interstitial span to 190, and both
        // ads are loaded again.
        Sdk.applovinSDK.ShowRewardAds();
        Sdk.applovinSDK.ShowInterstitialAds();
        Assert.Equal(2, PlayerPrefs.GetInt(Config.Mission.LookAtVideoTimesToday));
        Assert.Equal((100, 190), (Sdk.lastRewardPlaySpan, Sdk.lastAdvertisingPlaySpan));
        Assert.True(AppLovin.IsIncentInterstitialReady() && AppLovin.HasPreloadedInterstitial());
        // The second SDK's show callbacks add 10 more to each span.
        Sdk.yomobSDK.rewardVideoShowCallback();
        Sdk.yomobSDK.advertisingShowCallback();
        Assert.Equal((110, 200), (Sdk.lastRewardPlaySpan, Sdk.lastAdvertisingPlaySpan));
        // The log is cleared first so log[0] is the pause event: pausing stops the analytics
        // session and resuming starts a new one.
        log.Clear();
        Engine.ApplicationPause(true);
        Engine.ApplicationPause(false);
        Assert.Equal("TalkingData: SessionStoped", log[0]);
        Assert.StartsWith("TalkingData: SessionStarted YOUR_TALKINGDATA_APP_ID", log[1]);
    }

    [Fact]
    public void Tutorial_left_right_then_yes_turns_on_key_assistance()
    {
        Play(taught: false);
        var ring = UI<LevelTeachUI>(Config.UIPrefab.LevelTeachUI).transform.Find("root/finger/pos").GetComponent<UnityEngine.UI.Image>();
        Engine.RunSeconds(0.5f);
        // Half a second in, the finger ring is in mid-fade, neither transparent nor opaque.
        Assert.InRange(ring.color.a, 0.1f, 0.9f); // a later pulse fades again
        // A tap left of centre and then one right of centre finish the lesson and open the ask
        // dialog.
        Engine.Tap(270, 960); Engine.RunFrames(1);
        Engine.Tap(810, 960); Engine.RunFrames(1);
        Assert.True(UI<AskUI>(Ask).gameObject.activeSelf);
        // Yes saves the key-assist setting, shows every key-assist object, destroys the teaching
        // UI and hides the dialog.
        Assert.True(Engine.Click("btnYes"));
        Engine.RunFrames(1);
        Assert.Equal(1, PlayerPrefs.GetInt(Config.Setting.OpenKeyAssistant));
        Assert.All(Game.gameScene.keyAssistant, k => Assert.True(k.activeSelf));
        Assert.Null(UI<LevelTeachUI>(Config.UIPrefab.LevelTeachUI));
        Assert.False(UI<AskUI>(Ask).gameObject.activeSelf);
    }

    [Fact]
    public void Gold_coin_stage_flies_4s_collects_gold_and_returns()
    {
        Play();
        Vector3 pos = Game.player.transform.position;
        int gold = Game.Gold;
        // The bonus stage moves the ship to x -50. After 4.5 s in all the stage is gone: ship and
        // camera are back at x 0 within one unit of the old height, 60 gold is added, cameraDead
        // is on and invincible off.
        Game.EnterGoldCoinSpace();
        Engine.RunSeconds(2);
        Assert.NotNull(GameObject.Find("Level_GoldCoin(Clone)"));
        Assert.Equal(-50, Game.player.transform.position.x);
        Engine.RunSeconds(2.5f);
        Assert.Null(GameObject.Find("Level_GoldCoin(Clone)"));
        Assert.Equal((0f, 0f), (Game.player.transform.position.x, Camera.main.transform.position.x));
        Assert.True(Mathf.Abs(Game.player.transform.position.y - pos.y) < 1);
        Assert.Equal(gold + 60, Game.Gold);
        Assert.True(Game.player.cameraDead && !Game.player.invincible);
    }

    [Fact]
    public void Ui_manager_opens_gets_closes_each_animation_destroys_adds_removes()
    {
        Launch();
        var m = UIManager.Instance;
        // OpenUI<T> registers the instance, so GetUI returns the same object.
        var ask = m.OpenUI<AskUI>(Ask);
        Assert.Same(ask, m.GetUI(Ask));
        // Each index is cast to both a show and a hide animation. After 1.1 s the root must be at
        // the screen centre 540, 960 at scale 1, and after hiding the object must be inactive.
        foreach (int a in new[] { 0, 3, 2, 1 })
        {
            m.OpenUI(Ask, (UIShowAnimation)a);
            Engine.RunSeconds(1.1f);
            Assert.Equal((540f, 960f, 1f), (ask.root.position.x, ask.root.position.y, ask.root.localScale.x));
            m.CloseUI(Ask, (UIHideAnimation)a);
            Engine.RunSeconds(1.1f);
            Assert.False(ask.gameObject.activeSelf);
        }
        m.OpenUI(Ask); // after a move out, a plain show is back on screen
        Assert.Equal(540f, ask.root.position.x);
        // The destroy completes on the next frame; then Unity's == reports the object as null and
        // the manager no longer lists it.
        m.DestroyUI(Ask);
        Engine.RunFrames(1);
        Assert.True(ask == null && m.GetUI(Ask) == null);
        var bg = UI<BackGroundUI>(Config.UIPrefab.BackGroundUI);
        Assert.NotNull(bg);
        // After AddUI with the StartUI path, GetUI for that path returns a StartUI; RemoveUI(bg)
        // removes the background's entry.
        m.AddUI(Config.UIPrefab.StartUI, bg);
        Assert.IsType<StartUI>(m.GetUI(Config.UIPrefab.StartUI));
        m.RemoveUI(bg);
        Assert.Null(m.GetUI(Config.UIPrefab.BackGroundUI));
    }

    [Fact]
    public void Small_parts_hints_lights_trails_walls_buttons_and_tools()
    {
        Play();
        // A tap in the bottom-left corner turns on debug mode and removes the player's Player tag;
        // a second tap restores the tag.
        Engine.Tap(90, 1820);
        Engine.RunFrames(1);
        Assert.True(Game.player.DebugModel);
        Assert.Equal(Config.Tag.Untagged, Game.player.tag);
        Engine.Tap(90, 1820);
        Engine.RunFrames(1);
        Assert.Equal(Config.Tag.Player, Game.player.tag);
        // All of these calls happen in one frame, so the single frame step below checks them
        // together: log lines, one hint in the grid, the camera target 4 above the player and the
        // wall at camera height.
        Game.GUI.ShowMsg("hello");
        UI<HintUI>(Config.UIPrefab.HintUI).CreateHint("hint!");
        var gird = UI<HintUI>(Config.UIPrefab.HintUI).transform.Find("root/gird");
        var patrol = Game.levelManager.currLevel.transform.Find("patrol");
        // The patrol(Clone) children are trail copies of the patrol: two copies, with no Patrol
        // component, scaled 0.96 and 0.72.
        var trail = Game.levelManager.currLevel.transform.Cast<Transform>().Where(t => t.name == "patrol(Clone)").ToArray();
        Game.player.playerLight.ChangeLightAngle(30);
        Game.gameScene.ChangeColor(null);
        var wall = GameObject.Find("SideWallRight").GetComponent<SideWall>();
        Assert.Single(wall.laserList);
        Engine.RunFrames(1);
        Assert.Contains(log, l => l.StartsWith("GUI: hello"));
        Assert.Contains(log, l => l.EndsWith(": hint!"));
        Assert.Equal(1, gird.childCount);
        Assert.Equal(Game.player.transform.position.y + 4, Game.gameScene.cameraTarget.position.y, 3);
        Assert.True(Mathf.Abs(wall.transform.position.y - Camera.main.transform.position.y) < 0.5f);
        Assert.Equal(2, trail.Length);
        Assert.All(trail, t => Assert.Null(t.GetComponent<Patrol>()));
        Assert.Equal(0.96f, trail[0].transform.localScale.x, 3);
        Assert.Equal(0.72f, trail[1].transform.localScale.x, 3);
        // Background bg0 scrolls down 0.5 per second.
        var bg = GameObject.Find("bg0").transform;
        float bgY = bg.position.y;
        Engine.RunSeconds(1);
        Assert.Equal(bgY - 0.5f, bg.position.y, 2);
        Assert.Equal(30, Game.player.playerLight.dynamicLight.RangeAngle, 1);
        Assert.Empty(wall.laserList);
        // The patrol keeps moving, but its first trail copy stays near the old x.
        float px = patrol.position.x;
        Engine.RunSeconds(0.3f);
        Assert.NotEqual(px, patrol.position.x);
        Assert.Equal(px, trail[0].transform.position.x, 1);
        Engine.RunSeconds(1);
        // The hint is gone about 2.3 s after it was created.
        Assert.Equal(0, gird.childCount);

        // Rotate plays a sound and turns the ship to 180 degrees at one second, then back to 0 by
        // 1.8 s.
        Assert.True(Engine.Click("btnRotate"));
        Assert.True(AudioManager.Instance.GetComponent<AudioSource>().isPlaying);
        Engine.RunSeconds(1);
        Assert.Equal(180, Game.player.transform.localEulerAngles.z, 1);
        Engine.RunSeconds(0.8f);
        Assert.Equal(0, Game.player.transform.localEulerAngles.z, 1);

        var level = Game.levelManager.currLevel;
        // Reset puts the ship at the origin with cameraDead off, and the current level is replaced
        // on the next frame.
        Assert.True(Engine.Click("btnResetPosition"));
        Assert.Equal(Vector3.zero, Game.player.transform.position);
        Assert.False(Game.player.cameraDead);
        Engine.RunFrames(1);
        Assert.True(level == null && Game.levelManager.currLevel != null);
        // The wait is capped at 600 frames so a ship that never dies cannot hang the test; the
        // death effect UI closes 1.1 s after game over.
        for (int i = 0; i < 600 && !Game.gameOver; i++) Engine.RunFrames(1);
        Assert.NotNull(UI<DeadEffectUI>(Config.UIPrefab.DeadEffectUI));
        Engine.RunSeconds(1.1f);
        Assert.Null(UI<DeadEffectUI>(Config.UIPrefab.DeadEffectUI));

        var birth = Game.levelManager.levelRestD.transform.Find("birthLight").GetComponent<BirthLight>();
        var glow = birth.GetComponent<SpriteRenderer>();
        // Show(false) fades the birth light to alpha 0 within 1.1 s, Birth deactivates it within
        // 2.1 s, and Show(true) activates it at once.
        birth.Show(false);
        Engine.RunSeconds(1.1f);
        Assert.Equal(0, glow.color.a);
        birth.Birth();
        Engine.RunSeconds(2.1f);
        Assert.False(birth.gameObject.activeSelf);
        birth.Show(true);
        Assert.True(birth.gameObject.activeSelf);

        // Level 1 has a hint text and level 15 has none. ListRandom keeps the same elements, and
        // the upload data counts this run's one death.
        Assert.Equal("静止", Tools.GetLevelHintWithIndex(1));
        Assert.Null(Tools.GetLevelHintWithIndex(15));
        Assert.Equal(new[] { 1, 2, 3 }, Tools.ListRandom(new System.Collections.Generic.List<int> { 3, 1, 2 }).OrderBy(x => x));
        Assert.Equal(1, Tools.GetUserUploadData().DeadTimes);

    }

    [Fact]
    public void Side_wall_pushes_the_ship_back()
    {
        Play();
        Engine.RunSeconds(4);
        Assert.False(Game.player.invincible);
        // After the sprint, placing the ship at x 4.5 next to the right wall gives it leftward
        // speed within two frames.
        Game.player.transform.position = new Vector3(4.5f, Game.player.transform.position.y);
        Engine.RunFrames(2);
        Assert.True(Game.player.rigidbody.velocity.x < 0);
    }

    [Fact]
    public void Rule_ad_span_caps_180_and_360()
    {
        Launch();
        // Each show adds 10. From 170, two rounds would reach 210 and stop at the cap of 180; from
        // 350 they would reach 390 and stop at 360.
        Sdk.lastRewardPlaySpan = 170;
        Sdk.lastAdvertisingPlaySpan = 350;
        for (int i = 0; i < 2; i++)
        {
            Sdk.applovinSDK.ShowRewardAds();
            Sdk.applovinSDK.ShowInterstitialAds();
            Sdk.yomobSDK.rewardVideoShowCallback();
            Sdk.yomobSDK.advertisingShowCallback();
        }
        Assert.Equal((180, 360), (Sdk.lastRewardPlaySpan, Sdk.lastAdvertisingPlaySpan));
    }

    [Fact]
    public void Rule_video_mission_completes_from_the_tenth_video()
    {
        Launch();
        var mission = UI<MissionUI>(Config.UIPrefab.MissionUI);
        // Nine reward ads leave the mission UI hidden and the row locked; the tenth opens the UI
        // with the row's button enabled.
        for (int i = 0; i < 9; i++) Sdk.applovinSDK.ShowRewardAds();
        Assert.False(mission.gameObject.activeSelf || Row(MissionType.RandomMissionType).btMession.interactable);
        Sdk.applovinSDK.ShowRewardAds();
        Assert.True(mission.gameObject.activeSelf && Row(MissionType.RandomMissionType).btMession.interactable);
    }

    [Fact]
    public void Rule_ui_cache_and_hide_destroy_branches()
    {
        Launch();
        var m = UIManager.Instance;
        var ask = m.OpenUI<AskUI>(Ask);
        // A second OpenUI returns the cached instance.
        Assert.Same(ask, m.OpenUI<AskUI>(Ask));
        // Hiding with destroy and no animation removes the manager's entry at once and destroys
        // the object on the next frame.
        ask.Hide(UIHideAnimation.None, true);
        Assert.Null(m.GetUI(Ask));
        Engine.RunFrames(1);
        Assert.True(ask == null);
        var again = m.OpenUI<AskUI>(Ask);
        Assert.NotNull(again);
        // With the Scale animation the object stays active at 0.5 s and is destroyed by 1.1 s.
        again.Hide(UIHideAnimation.Scale, true);
        Engine.RunSeconds(0.5f);
        Assert.True(again != null && again.gameObject.activeSelf);
        Engine.RunSeconds(0.6f);
        Assert.True(again == null);
        Assert.Null(m.GetUI(Ask));
    }

    [Fact]
    public void Rule_ask_ui_clears_its_handlers_after_an_answer()
    {
        Play(taught: false);
        Engine.Tap(270, 960); Engine.RunFrames(1);
        Engine.Tap(810, 960); Engine.RunFrames(1);
        // No closes both the teaching UI and the dialog. When the dialog is reopened by hand, Yes
        // does nothing: the key-assist setting stays 0 and its objects stay hidden.
        Assert.True(Engine.Click("btnNo"));
        Engine.RunFrames(1);
        Assert.Null(UI<LevelTeachUI>(Config.UIPrefab.LevelTeachUI));
        Assert.False(UI<AskUI>(Ask).gameObject.activeSelf);
        UIManager.Instance.OpenUI(Ask);
        Assert.True(Engine.Click("btnYes"));
        Assert.Equal(0, PlayerPrefs.GetInt(Config.Setting.OpenKeyAssistant));
        Assert.All(Game.gameScene.keyAssistant, k => Assert.False(k.activeSelf));
    }
}

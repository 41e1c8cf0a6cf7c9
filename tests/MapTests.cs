/*
 * Builds the map scene in the test engine and checks what entering and using it does. This covers
 * the loading doors, the header and the saved balance, the camera drag limits, the daily online
 * rewards, stage flags and the battle briefing, the red dots, the gift video, the settings and
 * outside links, each dialog's open and close, and the step-by-step tutorial. Each test writes
 * GameStatic before MapScene.Build because the widget reads those values on start; later changes
 * are picked up by polling or by raised events. The helpers read private fields by name, take
 * toasts, read reward rows, simulate mouse drags and wait for a scene change.
 */
using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MapTests : GameTest
{
    /// <summary>
    /// Returns the named private field cast to T; a wrong T throws and fails the test.
    /// </summary>
    private static T Field<T>(object target, string field)
    {
        return (T)Scene.Get(target, field);
    }

    /// <summary>
    /// The text of the toast on screen (null when none), which is then taken away.
    /// </summary>
    private static string ToastText()
    {
        Toast toast = Object.FindObjectOfType<Toast>();
        if (toast == null)
        {
            return null;
        }
        // The text can still be read after Destroy because Unity defers it to the end of the
        // frame. Unlike the hero tests' helper, no frame is run here, so callers run one before
        // reading the next toast.
        Object.Destroy(toast.gameObject);
        return Field<Text>(toast, "txtMessage").text;
    }

    /// <summary>
    /// The reward popup's text rows.
    /// </summary>
    private static string[] Rows(Dialog_View view)
    {
        // Each child of the popup's parent transform is one reward row that carries a Text.
        return Field<Transform>(view, "parent").Cast<Transform>().Select(t => t.GetComponent<Text>().text).ToArray();
    }

    private static void Drag(float fromX, float toX)
    {
        // Presses at fromX, moves to toX on the next frame, then releases, 0.02 s per step, always
        // at a height of 540.
        Input.mousePosition = new Vector3(fromX, 540f, 0f);
        Input.SetMouseButton(0, true);
        Engine.Run(0.02f);
        Input.mousePosition = new Vector3(toX, 540f, 0f);
        Engine.Run(0.02f);
        Input.SetMouseButton(0, false);
        Engine.Run(0.02f);
    }

    private static bool InScene(string name)
    {
        // Polls for up to 5 s and returns false if the named scene never becomes active.
        return Engine.RunUntil(() => SceneManager.GetActiveScene().name == name, 5f);
    }

    [Fact]
    public void Entering_the_map_opens_the_doors_shows_header_sales_and_stars_saves_and_drags_the_camera_within_the_maps()
    {
        // Package 1 is marked as bought, so its sale button is the one hidden. Hero 2 picks the
        // header sprite, and PVP mode is expected to be cleared when the map is entered.
        GameStatic._packageSale[1] = 1;
        GameStatic.heroSelected = 2;
        GameStatic.Star = 7;
        GameStatic.isPVPMode = true;
        GameStatic.StagePrefs[4].unlock = 1;
        SceneWidget widget = MapScene.Build();
        MapScene.Flag(4, 12f);
        Dialog_Loading loading = Object.FindObjectOfType<Dialog_Loading>();
        RectTransform door = Field<RectTransform>(loading, "doorLeft");
        // Diamond is set after Build, and the check shows that both the header text and the saved
        // PlayerPrefs entry follow it. In PlayerPrefs both the key and the value are
        // Xxtea-encrypted.
        GameStatic.Diamond = 345;
        Engine.Run(0.1f);

        GameObject[] sales = Field<GameObject[]>(widget, "packageBtn");
        Assert.Equal(new[] { true, false, true }, sales.Select(b => b.activeSelf));
        Assert.Same(Field<Sprite[]>(widget, "spriteHeaders")[2], Field<Image>(widget, "imgHeader").sprite);
        Assert.Equal("7", Field<Text>(widget, "txt_star").text);
        Assert.Equal("345", Field<Text>(widget, "txt_diamond").text);
        Assert.Equal("345", Xxtea.Decrypt(PlayerPrefs.GetString(Xxtea.Encrypt("Diamond"))));
        Assert.False(GameStatic.isPVPMode);

        Transform camera = Camera.main.transform;
        // The camera starts at 10.75. A 480-pixel drag over a 1920-pixel width moves it a quarter
        // of the 17.7778 view width. A full drag left clamps it at 30 - 8.8889, and two full drags
        // right clamp it at -10 + 8.8889.
        Assert.Equal(10.75f, camera.position.x, 3);
        Drag(960f, 480f);
        Assert.Equal(10.75f + 17.7778f / 4f, camera.position.x, 3);
        Drag(1920f, 0f);
        Assert.Equal(30f - 17.7778f / 2f, camera.position.x, 3);
        Drag(0f, 1920f);
        Drag(0f, 1920f);
        Assert.Equal(-10f + 17.7778f / 2f, camera.position.x, 3);

        // The loading dialog is gone within 3 s, and its left door ends at -600.
        Assert.True(Engine.RunUntil(() => loading == null, 3f));
        Assert.Equal(-600f, door.anchoredPosition.x);
    }

    [Fact]
    public void A_new_day_online_unlocks_the_viking_and_pays_the_VIP_card_and_level_rewards()
    {
        // The server's day is one day past DayViking's count, which moves to 10 and unlocks hero
        // 2. The VIP card was last paid two days earlier, so vipExpire drops from 10 to 8, and the
        // diamonds come to 450: 300 from the card plus 150 from the level reward.
        GameServer server = StartServer();
        server.Now = new DateTime(2024, 5, 10, 9, 0, 0);
        GameStatic.DayViking = 9;
        GameStatic.Vip = 4;
        GameStatic.vipExpire = 10;
        GameStatic.DayVIP = GameStatic.DayVipPurchase = new DateTime(2024, 5, 8);
        MapScene.Build();

        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<Dialog_View>() != null, 5f));
        Assert.Equal(1, GameStatic.HeroPrefs[2].Unlock);
        Assert.Equal(10, (int)GameStatic.DayViking);
        Assert.Equal(8, (int)GameStatic.vipExpire);
        Assert.Equal(450, (int)GameStatic.Diamond);
        Assert.Equal(2, GameStatic.HeroPrefs.Sum(h => h.Soul));
        Assert.Equal(40, GameStatic.SoldierPrefs.Sum(s => s.Soul));
        Assert.Equal(20, GameStatic.SeedPrefs.Sum(s => s.seed));
        Assert.Equal(new[] { "VIP Card x300. Diamond x150. Hero Soul x2. Soldier Soul x40. Runes x20. " },
            Rows(Object.FindObjectOfType<Dialog_View>()));
        // DayVIP takes the server's time, and the purchase day is saved as a long date string in
        // ObscuredPrefs.
        Assert.Equal(new DateTime(2024, 5, 10, 9, 0, 0), GameStatic.DayVIP);
        Assert.Equal(GameStatic.DayVIP.ToLongDateString(), ObscuredPrefs.GetString("DayVipPurchase"));
    }

    [Fact]
    public void Online_time_is_asked_until_it_answers_then_once_per_session_and_a_paid_day_pays_nothing()
    {
        // With no server running, half a second passes and nothing changes.
        GameStatic.DayViking = 9;
        GameStatic.vipExpire = 5;
        GameStatic.DayVIP = GameStatic.DayVipPurchase = new DateTime(2024, 5, 9);
        MapScene.Build();
        Engine.Run(0.5f);
        Assert.Equal(9, (int)GameStatic.DayViking);
        Assert.Equal(5, (int)GameStatic.vipExpire);

        // Once the server answers, reloading the map asks again. One day has passed, so only the
        // card pays: 300 diamonds, one day off vipExpire, and the viking is unlocked.
        GameServer server = StartServer();
        server.Now = new DateTime(2024, 5, 10, 12, 0, 0);
        SceneManager.LoadScene("map");
        Engine.Run(0.02f);
        MapScene.Build();
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<Dialog_View>() != null, 5f));
        Assert.Equal(new[] { "VIP Card x300. " }, Rows(Object.FindObjectOfType<Dialog_View>()));
        Assert.Equal(300, (int)GameStatic.Diamond);
        Assert.Equal(4, (int)GameStatic.vipExpire);
        Assert.Equal(1, GameStatic.HeroPrefs[2].Unlock);

        // Moving the server a day later in the same session pays nothing more, because the time
        // was already fetched; vipExpire stays at 4.
        server.Now = new DateTime(2024, 5, 11, 12, 0, 0);
        SceneManager.LoadScene("map");
        Engine.Run(0.02f);
        MapScene.Build();
        Engine.Run(1f);
        Assert.Equal(10, (int)GameStatic.DayViking);
        Assert.Equal(4, (int)GameStatic.vipExpire);

        // In a new process the server's day matches the day already paid, so no popup appears and
        // the balances stay as they were.
        server.Now = new DateTime(2024, 5, 10, 20, 0, 0);
        NewProcess();
        MapScene.Build();
        Engine.Run(1f);
        Assert.Null(Object.FindObjectOfType<Dialog_View>());
        Assert.Equal(300, (int)GameStatic.Diamond);
        Assert.Equal(4, (int)GameStatic.vipExpire);
    }

    [Fact]
    public void A_played_stage_shows_its_stars_opens_its_briefing_picks_an_allowed_mode_and_starts_the_battle()
    {
        GameStatic.Star = 3;
        // Stage 10 already has a saved record, so its flag, its stars and its path dots show as
        // played.
        GameStatic.StagePrefs[10] = new StagePrefs(10, 1, 1, 3);
        SceneWidget widget = MapScene.Build();
        BtnFlag flag = MapScene.Flag(10, 14f);
        Engine.Run(0.1f);
        Assert.Same(Field<Sprite>(flag, "spriteFlag1"), Field<Image>(flag, "flag").sprite);
        Assert.Equal(new[] { Field<Sprite>(flag, "spriteStar1"), Field<Sprite>(flag, "spriteStar2"), Field<Sprite>(flag, "spriteStar2") },
            new[] { "star1", "star2", "star3" }.Select(s => Field<Image>(flag, s).sprite));
        Assert.All(Field<GameObject[]>(flag, "dots"), d => Assert.True(d.activeSelf));

        // Opening the briefing picks mode 2, shows the stage's minimap, and uses the stage number
        // plus one in the title and story keys.
        flag.OnClickFlag();
        Dialog_Battle battle = MapScene.Dialog<Dialog_Battle>(widget, "dialogBattleView");
        Assert.True(battle.gameObject.activeSelf);
        Assert.Equal(10, (int)GameStatic.curStageNum);
        Assert.Equal(2, GameStatic.curStageMode);
        Assert.Same(Field<Sprite>(battle, "ui_star_on"), Field<Image>(battle, "img_star_2").sprite);
        Assert.Same(Field<Sprite>(battle, "ui_ico_lock"), Field<Image>(battle, "img_ico_3").sprite);
        Assert.Same(Field<Sprite[]>(battle, "miniMapSprites")[10], Field<Image>(battle, "imgMiniMap").sprite);
        Assert.Equal("title11", Field<Text>(battle, "txtHeader").text);
        Assert.Equal("story11", Field<Text>(battle, "txtStory").text);

        // Mode 3 is locked, so the click keeps mode 2, while mode 1 is accepted and lights its
        // star.
        battle.OnClickMode3();
        Assert.Equal(2, GameStatic.curStageMode);
        battle.OnClickMode1();
        Assert.Equal(1, GameStatic.curStageMode);
        Assert.Same(Field<Sprite>(battle, "ui_star_on"), Field<Image>(battle, "img_star_1").sprite);

        battle.OnClickBattle();
        Assert.True(InScene("game"));
    }

    [Fact]
    public void Stages_short_of_stars_locked_or_past_the_last_do_not_open_and_an_open_briefing_ignores_other_flags()
    {
        // All 35 tutorial flags are set so no tutorial frame covers the map. Stage 5 needs 4 stars
        // and none are held, and stage 6's boss button is hidden.
        GameStatic.Tutorials = Enumerable.Repeat(1, 35).ToArray();
        GameStatic.StagePrefs[5] = new StagePrefs(5, 1, 0, 4);
        GameStatic.StagePrefs[7] = new StagePrefs(7, 1, 1, 0);
        SceneWidget widget = MapScene.Build();
        BtnBoss first = MapScene.Boss(0, 3f);
        BtnFlag shortOfStars = MapScene.Flag(5, 8f);
        BtnBoss locked = MapScene.Boss(6, 10f);
        BtnFlag played = MapScene.Flag(7, 12f);
        Engine.Run(0.1f);
        Dialog_Battle battle = MapScene.Dialog<Dialog_Battle>(widget, "dialogBattleView");

        Assert.False(locked.gameObject.activeSelf);
        // The camera settles 1.25 left of the first boss flag, at x 3.
        Assert.Equal(3f - 1.25f, Camera.main.transform.position.x, 3);
        shortOfStars.OnClickFlag();
        Assert.Equal("Requirement 4 star to unlock this stage", ToastText());
        Assert.False(battle.gameObject.activeSelf);

        // While the briefing is open for stage 0, clicking another flag leaves the stage and mode
        // unchanged.
        first.OnClickBoss();
        Assert.True(battle.gameObject.activeSelf);
        Assert.Equal(0, (int)GameStatic.curStageNum);
        Assert.Equal(1, GameStatic.curStageMode);
        Assert.False(Field<GameObject>(battle, "start").activeSelf);
        played.OnClickFlag();
        Assert.Equal(0, (int)GameStatic.curStageNum);
        Assert.Equal(1, GameStatic.curStageMode);

        // The frame lets the toast's deferred destroy finish. Stage 60 is past the last stage and
        // answers Coming soon.
        Engine.Run(0.02f);
        MapScene.Flag(60, 30f).OnClickFlag();
        Assert.Equal("Coming soon", ToastText());
    }

    [Fact]
    public void Red_dots_follow_what_can_be_bought_upgraded_or_claimed()
    {
        // The callback replaces the heroes' soul-cost table and the soldier item costs in the
        // dialogs before the scene uses them.
        SceneWidget widget = MapScene.Build(d =>
        {
            if (d is Dialog_Heroes)
            {
                Scene.Set(d, "soulCost", new HeroSoulCostBase { upgradeCost = new[] { 10, 20 } });
            }
            if (d is Dialog_Soldiers)
            {
                Scene.Set(d, "arrSoldierItems", Enumerable.Range(0, 15).Select(i => new SoldierItemBase { cost = 5, baseSoul = 10 }).ToArray());
            }
        });
        NotiOfHero hero = Object.FindObjectOfType<NotiOfHero>();
        NotiOfSoldier soldier = Object.FindObjectOfType<NotiOfSoldier>();
        NotiOfSkill skill = Object.FindObjectOfType<NotiOfSkill>();
        NotiOfAchievement achievement = Object.FindObjectOfType<NotiOfAchievement>();
        Func<Component, bool> dot = n => Field<GameObject>(n, "notiObject").activeSelf;
        Engine.Run(0.1f);
        Assert.Equal(new[] { false, false, false, false }, new Component[] { hero, soldier, skill, achievement }.Select(dot));

        // The hero dot follows the balance directly: it is on at 1680 diamonds and off at 1679.
        GameStatic.Diamond = 1680;
        Assert.True(dot(hero));
        GameStatic.Diamond = 1679;
        Assert.False(dot(hero));

        // The soldier dot ignores direct writes until the Soldier notification event is raised. 12
        // seeds for rune 1, which is its unlock price, light the skill dot once the Skill event is
        // raised.
        GameStatic.SoldierPrefs[0].Unlock = 1;
        GameStatic.SoldierPrefs[0].Soul = 11;
        Assert.False(dot(soldier));
        EventManager.TriggerEvent(EventID.Notification.Soldier);
        Assert.True(dot(soldier));

        GameStatic.SeedPrefs[1].seed = 12;
        EventManager.TriggerEvent(EventID.Notification.Skill);
        Assert.True(dot(skill));

        // The achievement dot follows tracking values over frames, and it turns off once the
        // achievement is earned.
        GameStatic.TrackingEnemiesDestroyed = 10;
        Engine.Run(0.05f);
        Assert.True(dot(achievement));
        GameStatic.EarnAchievement(0);
        Engine.Run(0.05f);
        Assert.False(dot(achievement));
    }

    [Fact]
    public void A_watched_gift_video_pays_20_diamonds()
    {
        // The video is set up to report a completed view, so the gift button shows at start and
        // hides while the gift dialog is open.
        Ads.MakeVideoAvailable("incentivized_result_complete");
        SceneWidget widget = MapScene.Build();
        GameObject btnGift = Field<GameObject>(widget, "btnGift");
        Assert.True(btnGift.activeSelf);

        widget.OnClickShowGift();
        Dialog_Gift gift = MapScene.Dialog<Dialog_Gift>(widget, "Dialog_Gift");
        Assert.True(gift.gameObject.activeSelf);
        Assert.False(btnGift.activeSelf);
        Engine.Run(1f);
        gift.OnClickWatch();
        Assert.Equal(20, (int)GameStatic.Diamond);
        Assert.Equal("20", Field<Text>(widget, "txt_diamond").text);
        Assert.Equal("Congratulations", MNPopup.Last.Title);
        Assert.True(Engine.RunUntil(() => !gift.gameObject.activeSelf, 3f));
    }

    [Fact]
    public void Without_an_ad_or_with_an_unfinished_one_the_gift_pays_nothing()
    {
        // Without a video the watch click only shows the load failure popup. An unfinished video
        // gives its own message and pays nothing.
        SceneWidget widget = MapScene.Build();
        Assert.False(Field<GameObject>(widget, "btnGift").activeSelf);
        Dialog_Gift gift = MapScene.Dialog<Dialog_Gift>(widget, "Dialog_Gift");
        widget.OnClickShowGift();
        Engine.Run(1f);
        gift.OnClickWatch();
        Assert.Equal("Faild to load ads! Please try again later!", MNPopup.Last.Message);
        Assert.True(Engine.RunUntil(() => !gift.gameObject.activeSelf, 3f));

        Ads.MakeVideoAvailable("incentivized_result_incomplete");
        widget.OnClickShowGift();
        Engine.Run(1f);
        gift.OnClickWatch();
        Assert.Equal("Not completed Ads! Please try again!", MNPopup.Last.Message);
        Assert.Equal(0, (int)GameStatic.Diamond);
    }

    [Fact]
    public void Settings_rate_leaderboard_and_page_work_and_PVP_and_arena_are_coming_soon()
    {
        SceneWidget widget = MapScene.Build();
        Engine.Run(0.1f);
        widget.OnClickSetting();
        Dialog_Setting setting = MapScene.Dialog<Dialog_Setting>(widget, "Dialog_Setting");
        Assert.True(setting.gameObject.activeSelf);
        // Both toggles write volume 0 to PlayerPrefs and show the mute marks.
        Assert.False(Field<GameObject>(setting, "mute_music").activeSelf);
        setting.OnClickMusic();
        setting.OnClickSound();
        Assert.Equal(0, PlayerPrefs.GetInt("MusicVolume"));
        Assert.Equal(0, PlayerPrefs.GetInt("SFXVolume"));
        Assert.True(Field<GameObject>(setting, "mute_music").activeSelf);
        Assert.True(Field<GameObject>(setting, "mute_sound").activeSelf);
        setting.OnClickClose();
        Assert.True(Engine.RunUntil(() => !setting.gameObject.activeSelf, 3f));

        // Console output is captured so the log lines of the rate, leaderboard and page calls can
        // be checked. It is restored in finally so later output still reaches the console if a
        // call throws.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            widget.OnClickRate();
            widget.OnClickRank();
            widget.OpenFaceBook();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal(1, GameStatic.rate);
        Assert.Contains("[UniRate] RateIfNetworkAvailable", log.ToString());
        Assert.Contains("ShowLeaderboardUI LEADERBOARD_ID", log.ToString());
        Assert.Contains("OpenURL fb://facewebmodal/f?href=https://www.facebook.com/", log.ToString());

        widget.OnClickPVP();
        Assert.Equal("Coming soon....", ToastText());
        // The frame lets the first toast's deferred destroy finish before the second toast is
        // read.
        Engine.Run(0.02f);
        widget.OnClickArena();
        Assert.Equal("Coming soon....", ToastText());
    }

    [Theory]
    [InlineData("Dialog_Setting", typeof(Dialog_Setting))]
    [InlineData("Dialog_DailyLogin", typeof(Dialog_DailyLogin))]
    [InlineData("Dialog_Thad", typeof(Dialog_Thad))]
    [InlineData("Dialog_VIPCard", typeof(Dialog_VipCard))]
    [InlineData("Dialog_Treasure", typeof(Dialog_Treasure))]
    [InlineData("Dialog_Gift", typeof(Dialog_Gift))]
    [InlineData("Dialog_Items", typeof(Dialog_Items))]
    [InlineData("Dialog_Lina", typeof(Dialog_Lina))]
    public void A_map_dialog_slides_in_dims_and_closes_while_time_stands_still(string field, Type type)
    {
        SceneWidget widget = MapScene.Build();
        Engine.Run(0.1f);
        // With timeScale at 0, the slide-in, the 0.5 panel dim and the close must all run on
        // unscaled time to pass. SendMessage reaches OnClickClose whatever the dialog's type.
        Time.timeScale = 0f;
        GameObject dialog = Field<GameObject>(widget, field);
        dialog.SetActive(true);
        Engine.Run(1.1f);
        Assert.Equal(0.5f, Field<Image>(dialog.GetComponent(type), "panel").color.a, 3);
        dialog.SendMessage("OnClickClose");
        Assert.True(Engine.RunUntil(() => !dialog.activeSelf, 3f));
    }

    /// <summary>
    /// The map as the player comes back to it, with the screens the tutorial opens set up as the scene holds them.
    /// </summary>
    private static SceneWidget TutorialMap()
    {
        // Loading the map and running one frame clears the previous scene's objects before Build
        // sets them up again.
        SceneManager.LoadScene("map");
        Engine.Run(0.02f);
        return MapScene.Build();
    }

    /// <summary>
    /// Waits for the tutorial's frame, checks that it is the given step on the given target, and taps it.
    /// </summary>
    private static void Tap(int step, Vector3 target)
    {
        // Fails with the step number if no tutorial frame appears within 3 s. The frame must show
        // that step, with its focus exactly on the target, before it is tapped.
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<UITutorial>() != null, 3f), "step " + step + " not shown");
        UITutorial tutorial = Object.FindObjectOfType<UITutorial>();
        Assert.Equal(step, Field<BaseTutorial>(tutorial, "_tutorial").Index);
        Assert.Equal(target, Field<RectTransform>(tutorial, "focus").position);
        tutorial.OnClickFocus();
        Engine.Run(0.02f);
    }

    [Fact]
    public void The_map_tutorial_leads_a_new_game_through_its_steps_on_the_map_and_keeps_each_finished_one()
    {
        // Steps 0 and 1 open and start stage 0's battle; the saved flags show only those two as
        // done. Steps 2 and 3 are marked done and stage 1 is unlocked, so the next visit runs
        // steps 4 to 8.
        SceneWidget widget = TutorialMap();
        Dialog_Battle battle = MapScene.Dialog<Dialog_Battle>(widget, "dialogBattleView");
        Tap(0, GameObject.Find("BtnBoss0").transform.position);
        Assert.True(battle.gameObject.activeSelf);
        Tap(1, Field<Transform>(battle, "btnUpgrade").position);
        Assert.Equal(new[] { 1, 1, 0 }, PlayerPrefsX.GetIntArray(Xxtea.Encrypt("Tutorials")).Take(3));
        Assert.True(InScene("game"));

        GameStatic.Tutorials[2] = GameStatic.Tutorials[3] = 1;
        GameStatic.StagePrefs[1].unlock = 1;
        widget = TutorialMap();
        Dialog_Soldiers soldiers = MapScene.Dialog<Dialog_Soldiers>(widget, "Dialog_Soldier");
        Tap(4, Field<Transform>(widget, "tfSoldierButton").position);
        Tap(5, Field<Transform>(soldiers, "tfUpgradeButton").position);
        Assert.Equal(1, GameStatic.getSoldierPref(61001).Unlock);
        Tap(6, Field<Transform>(soldiers, "tfCloseButton").position);
        Tap(7, Field<BtnFlag>(widget, "tfFlagButton2").transform.position);
        Assert.Equal(1, (int)GameStatic.curStageNum);
        Tap(8, Field<Transform>(MapScene.Dialog<Dialog_Battle>(widget, "dialogBattleView"), "btnUpgrade").position);
        Assert.True(InScene("game"));

        // Steps 9 to 11 are marked done. Steps 12 to 18 open the silver treasure, which gives hero
        // 0 two souls, spend them on a level, and close, after which all 19 flags are saved as
        // done.
        GameStatic.Tutorials[9] = GameStatic.Tutorials[10] = GameStatic.Tutorials[11] = 1;
        widget = TutorialMap();
        Dialog_Treasure treasure = MapScene.Dialog<Dialog_Treasure>(widget, "Dialog_Treasure");
        Dialog_Heroes heroes = MapScene.Dialog<Dialog_Heroes>(widget, "Dialog_Heroes");
        Tap(12, Field<Transform>(widget, "tfTreasureButton").position);
        Tap(13, Field<Transform>(treasure, "tfSilverTreasure").position);
        Assert.Equal(2, GameStatic.HeroPrefs[0].Soul);
        Tap(14, Field<Transform>(Object.FindObjectOfType<Dialog_View>(), "tfCloseButton").position);
        Tap(15, Field<Transform>(treasure, "tfCloseButton").position);
        Tap(16, Field<Transform>(widget, "tfHeroButton").position);
        Tap(17, Field<Transform>(heroes, "tfUpgradeButton").position);
        Assert.Equal(2, GameStatic.HeroPrefs[0].Level);
        Tap(18, Field<Transform>(heroes, "tfCloseButton").position);
        Assert.Equal(Enumerable.Repeat(1, 19), PlayerPrefsX.GetIntArray(Xxtea.Encrypt("Tutorials")).Take(19));
    }

    [Fact]
    public void A_map_tutorial_step_waits_for_the_step_before_it()
    {
        // With steps 0 to 2 done and step 3 not, no frame is shown. Once step 3 is saved and the
        // process restarts, step 4 focuses on the soldier button with a 110 × 180 frame.
        GameStatic.Tutorials[0] = GameStatic.Tutorials[1] = GameStatic.Tutorials[2] = 1;
        MapScene.Build();
        Engine.Run(0.1f);
        Assert.Null(Object.FindObjectOfType<UITutorial>());

        GameStatic.Tutorials[3] = 1;
        DataManager.Instance.SaveTutorial();
        NewProcess();
        SceneWidget widget = MapScene.Build();
        Engine.Run(0.1f);
        RectTransform focus = Field<RectTransform>(Object.FindObjectOfType<UITutorial>(), "focus");
        Assert.Equal(Field<Transform>(widget, "tfSoldierButton").position, focus.position);
        Assert.Equal(new Vector2(110f, 180f), focus.sizeDelta);
    }
}

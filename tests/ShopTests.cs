/*
 * Drives the map scene's shop, VIP, sale-pack, daily-login, chest and achievement dialogs through
 * their button handlers, then checks the resulting diamonds, items and saved prefs. Each test
 * builds the map with Map(), fetches a dialog through MapScene.Dialog, and opens it with the
 * widget's button. It then runs the engine so the dialog's opening code has finished before its
 * handlers are called. Store items are granted only after Store.PayNextPurchase. Dialogs that need
 * online time are awaited with Engine.RunUntil until their loading panel hides. Private fields are
 * read by name through Scene.Get, and persisted values are read back from PlayerPrefs, some under
 * encrypted keys.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The map screens' shop, VIP, sale packs, daily login, chests and achievements, from the handlers
/// their buttons call.
/// </summary>
public class ShopTests : GameTest
{
    /// <summary>
    /// The map scene with the dialogs as the scene sets them up, the badge of the mission button, and
    /// the first frame run (the store initialized).
    /// </summary>
    private static SceneWidget Map()
    {
        SceneWidget widget = MapScene.Build();
        // A short step covers the first frame only; every test that opens a dialog runs a further
        // second so the dialog's setup has happened before a handler is clicked.
        Engine.Run(0.1f);
        return widget;
    }

    /// <summary>
    /// Runs the loop until the condition holds, giving the game-server stand-in real time to answer.
    /// </summary>
    private static T Field<T>(object target, string field)
    {
        // Reads a non-public field by name and casts it, so a wrong type argument throws
        // InvalidCastException rather than returning a default.
        return (T)Scene.Get(target, field);
    }

    /// <summary>
    /// Reads an int that the game stored encrypted. Both the key and the value go through Xxtea, so
    /// the lookup encrypts the key, decrypts the stored string and parses it. After the first
    /// diamond pack, Saved("Diamond") gives 250.
    /// </summary>
    private static int Saved(string key)
    {
        return Convert.ToInt32(Xxtea.Decrypt(PlayerPrefs.GetString(Xxtea.Encrypt(key))));
    }

    /// <summary>
    /// Every soul, rune, map item and potion the player holds.
    /// </summary>
    private static int Loot()
    {
        // Adds five unrelated counts, so any chest reward raises the total. Tests compare it
        // before and after a claim and never expect an exact amount.
        return GameStatic.HeroPrefs.Sum(h => h.Soul) + GameStatic.SoldierPrefs.Sum(s => s.Soul)
            + GameStatic.SeedPrefs.Sum(s => s.seed) + GameStatic.ItemBagPrefs.Sum(i => i.Quantity) + GameStatic.Potion;
    }

    /// <summary>
    /// Any reward popup anywhere in the scene counts, so this only shows that some handler opened
    /// one.
    /// </summary>
    private static bool RewardShown()
    {
        return Object.FindObjectOfType<Dialog_View>() != null;
    }

    [Fact]
    public void Diamonds_are_bought_only_when_the_store_is_paid_and_the_first_pack_adds_its_bonus()
    {
        SceneWidget widget = Map();
        Dialog_Shop shop = MapScene.Dialog<Dialog_Shop>(widget, "Dialog_Store");
        widget.OnClickStore();
        Engine.Run(1f);
        shop.OnClickSelectTab(0);

        // Without a paid purchase queued, the buy call must leave the diamonds at 0 and the
        // first-pack sale badge still shown.
        shop.OnClickBuyDiamond(0);
        Assert.Equal(0, (int)GameStatic.Diamond);
        Assert.True(shop._saleValue[0].activeSelf);

        Store.PayNextPurchase();
        shop.OnClickBuyDiamond(0);
        // The first pack gives 250 diamonds but adds only 150 to the IAP count, so the first-buy
        // bonus is 100. The second buy adds 150 to both, giving 400 and 300.
        Assert.Equal(250, (int)GameStatic.Diamond);
        Assert.Equal(150, (int)GameStatic.diamondIAPCount);
        Assert.Equal(0.99f, GameStatic.countInappMoney, 3);
        Assert.Equal(1, GameStatic._valuesSale[0]);
        Assert.False(shop._saleValue[0].activeSelf);
        Assert.Equal("250", Field<Text>(widget, "txt_diamond").text);
        Assert.Equal(250, Saved("Diamond"));
        // The sale flags are saved as a five-slot int array, and only slot 0 is set by the first
        // pack.
        Assert.Equal(new[] { 1, 0, 0, 0, 0 }, PlayerPrefsX.GetIntArray("_valuesSale"));

        Store.PayNextPurchase();
        shop.OnClickBuyDiamond(0);
        Assert.Equal(400, (int)GameStatic.Diamond);
        Assert.Equal(300, (int)GameStatic.diamondIAPCount);
    }

    [Fact]
    public void A_purchase_whose_receipt_the_store_did_not_issue_grants_nothing()
    {
        Map();
        Product product = InappController.m_StoreController.products.WithID(InappController.diamond_4500);
        // PurchaseEventArgs has no public constructor, so reflection builds one around the product
        // without any purchase having gone through the store.
        var purchase = (PurchaseEventArgs)Activator.CreateInstance(typeof(PurchaseEventArgs), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { product }, null);

        Object.FindObjectOfType<InappController>().ProcessPurchase(purchase);

        Assert.Equal(0, (int)GameStatic.Diamond);
        Assert.Equal(0, (int)GameStatic.diamondIAPCount);
        // The rejection is seen only through the popup title, while both diamond counters stay at
        // 0.
        Assert.Equal("InappPurchaseFailedTitle", MNPopup.Last.Title);
    }

    [Fact]
    public void Shop_items_cost_diamonds_and_fill_their_bag_slots()
    {
        SceneWidget widget = Map();
        GameStatic.Diamond = 100;
        Dialog_Shop shop = MapScene.Dialog<Dialog_Shop>(widget, "Dialog_Store");
        widget.OnClickStore();
        Engine.Run(1f);
        shop.OnClickSelectTab(1);

        shop.OnClickBuyItem(0);
        // With 100 diamonds, shop item 0 costs 30 and lands in bag slot 5, not slot 0; the tab's
        // text for slot 5 is refreshed at once.
        Assert.Equal(70, (int)GameStatic.Diamond);
        Assert.Equal(1, GameStatic.ItemBagPrefs[5].Quantity);
        Assert.Equal("Quantity: 1", Field<Text[]>(shop, "txt_items")[5].text);

        // With 70 left, buying item 5 changes neither the diamonds nor bag slot 0.
        shop.OnClickBuyItem(5);
        Assert.Equal(70, (int)GameStatic.Diamond);
        Assert.Equal(0, GameStatic.ItemBagPrefs[0].Quantity);
    }

    [Fact]
    public void VIP_level_needs_the_purchased_diamonds_pays_the_level_reward_and_keeps_the_day()
    {
        SceneWidget widget = Map();
        GameStatic.diamondIAPCount = 1200;
        Dialog_Shop shop = MapScene.Dialog<Dialog_Shop>(widget, "Dialog_Store");
        widget.OnClickStore();
        Engine.Run(1f);
        shop.OnClickSelectTab(2);

        // Reaching level 1 consumes 400 of the 1200 purchased diamonds. It pays 30 diamonds, 5
        // potions and one hero soul, and shows the 800 left against the next level's 1000.
        shop.OnClickUpgradeVIP();
        Assert.Equal(1, (int)GameStatic.Vip);
        Assert.Equal(800, (int)GameStatic.diamondIAPCount);
        Assert.Equal(30, (int)GameStatic.Diamond);
        Assert.Equal(5, (int)GameStatic.Potion);
        Assert.Equal(1, GameStatic.HeroPrefs.Sum(h => h.Soul));
        Assert.True(RewardShown());
        Assert.Equal("800 / 1000", Field<Text>(shop, "txt_vip_progress").text);
        // The day is stored as the local clock's long date string, not as server time.
        Assert.Equal(DateTime.Now.ToLongDateString(), PlayerPrefs.GetString("DayVIP"));

        // With 800 of 1000, the upgrade does not happen and the dialog switches from the VIP tab
        // to the first tab instead.
        shop.OnClickUpgradeVIP();
        Assert.Equal(1, (int)GameStatic.Vip);
        Assert.True(Field<GameObject>(shop, "tab1").activeSelf);
        Assert.False(Field<GameObject>(shop, "tab3").activeSelf);
    }

    [Fact]
    public void VIP_card_bought_for_30_days_pays_its_first_bonus()
    {
        SceneWidget widget = Map();
        Dialog_VipCard card = MapScene.Dialog<Dialog_VipCard>(widget, "Dialog_VIPCard");
        widget.OnClickVIPCard();
        Engine.Run(1f);
        GameObject buy = Field<GameObject>(card, "_btnBuy");
        Assert.True(buy.activeSelf);

        // Unpaid, the card leaves vipExpire at 0 and the buy button stays visible.
        card.OnClickBuy();
        Assert.Equal(0, (int)GameStatic.vipExpire);

        Store.PayNextPurchase();
        card.OnClickBuy();
        // Paid, the card sets 30 days, adds a 300-diamond first bonus and hides the buy button. It
        // saves both the purchase day and the expiry in PlayerPrefs.
        Assert.Equal(30, (int)GameStatic.vipExpire);
        Assert.Equal(300, (int)GameStatic.Diamond);
        Assert.False(buy.activeSelf);
        Assert.True(RewardShown());
        Assert.Equal(DateTime.Now.ToLongDateString(), PlayerPrefs.GetString("DayVipPurchase"));
        Assert.Equal(30, PlayerPrefs.GetInt("VIPExpire"));
        // The dialog closes itself within two seconds of the purchase.
        Engine.Run(2f);
        Assert.False(card.gameObject.activeSelf);
    }

    [Fact]
    public void A_sale_pack_paid_for_grants_its_items_and_hides_its_button()
    {
        SceneWidget widget = Map();
        GameObject[] buttons = Field<GameObject[]>(widget, "packageBtn");
        Dialog_Items items = MapScene.Dialog<Dialog_Items>(widget, "Dialog_Items");
        widget.OnClickItems();
        Engine.Run(1f);

        // The first pack needs a paid purchase too; unpaid, bag slot 1 stays empty and the pack's
        // map button stays shown.
        items.OnClickBuy();
        Assert.Equal(0, GameStatic.ItemBagPrefs[1].Quantity);
        Assert.True(buttons[0].activeSelf);

        Store.PayNextPurchase();
        items.OnClickBuy();
        // The item pack puts 5 in each of bag slots 1 to 5 and leaves slot 0 at 0.
        Assert.Equal(new[] { 0, 5, 5, 5, 5, 5 }, GameStatic.ItemBagPrefs.Select(i => i.Quantity));
        Assert.False(buttons[0].activeSelf);

        widget.OnClickLina();
        Store.PayNextPurchase();
        // The Lina and Thad packs are bought right after their buttons are clicked, with no engine
        // run in between.
        MapScene.Dialog<Dialog_Lina>(widget, "Dialog_Lina").OnClickBuy();
        Assert.Equal(1, GameStatic.HeroPrefs[4].Unlock);
        // Lina's pack unlocks hero 4 and gives 250 souls to soldier 61001; Thad's unlocks hero 3
        // and gives 75 potions. Each pack hides its own map button.
        Assert.Equal(250, GameStatic.getSoldierPref(61001).Soul);
        Assert.False(buttons[1].activeSelf);

        widget.OnClickThad();
        Store.PayNextPurchase();
        MapScene.Dialog<Dialog_Thad>(widget, "Dialog_Thad").OnClickBuy();
        Assert.Equal(1, GameStatic.HeroPrefs[3].Unlock);
        Assert.Equal(75, (int)GameStatic.Potion);
        Assert.False(buttons[2].activeSelf);
        // One flag per pack is saved, in the same order as the packageBtn array.
        Assert.Equal(new[] { 1, 1, 1 }, PlayerPrefsX.GetIntArray("_packageSale"));
        Engine.Run(2f);
        Assert.False(items.gameObject.activeSelf);
    }

    /// <summary>
    /// Opens the daily login and runs until the online time has come.
    /// </summary>
    private static void OpenDaily(SceneWidget widget, Dialog_DailyLogin daily)
    {
        widget.OnClickDaily();
        GameObject loading = Field<GameObject>(daily, "LoadingPanel");
        // RunUntil returns false if the loading panel never hides, which fails the test instead of
        // letting it go on with no online time.
        Assert.True(Engine.RunUntil(() => !loading.activeSelf));
    }

    private static void ClaimDaily(Dialog_DailyLogin daily)
    {
        daily.OnClickGetGift();
        // Claiming closes the dialog; five seconds is the limit for that to happen.
        Assert.True(Engine.RunUntil(() => !daily.gameObject.activeSelf, 5f));
    }

    [Fact]
    public void Daily_gift_is_given_once_per_day_of_the_online_time()
    {
        GameServer server = StartServer();
        server.Now = new DateTime(2030, 1, 5, 10, 0, 0);
        SceneWidget widget = Map();
        Dialog_DailyLogin daily = MapScene.Dialog<Dialog_DailyLogin>(widget, "Dialog_DailyLogin");
        DayItem[] days = Field<DayItem[]>(daily, "dayItems");

        OpenDaily(widget, daily);
        // The first day pays 20 diamonds.
        daily.OnClickGetGift();
        Assert.Equal(20, (int)GameStatic.Diamond);
        Assert.True(RewardShown());
        Assert.True(Engine.RunUntil(() => !daily.gameObject.activeSelf, 5f));

        // A later hour of the same server day shows day 0 already checked. Claiming again leaves
        // DaysCount at 1.
        server.Now = new DateTime(2030, 1, 5, 23, 0, 0);
        OpenDaily(widget, daily);
        Assert.True(Field<GameObject>(days[0], "icoChecked").activeSelf);
        ClaimDaily(daily);
        Assert.Equal(1, PlayerPrefs.GetInt("DaysCount"));

        server.Now = new DateTime(2030, 1, 6, 8, 0, 0);
        OpenDaily(widget, daily);
        ClaimDaily(daily);
        // On the next server day, the day-2 reward is one soul for hero 2. The first three login
        // flags become 1, 1, 0.
        Assert.Equal(1, GameStatic.HeroPrefs[2].Soul);
        Assert.Equal(2, PlayerPrefs.GetInt("DaysCount"));
        Assert.Equal(new[] { 1, 1, 0 }, PlayerPrefsX.GetIntArray(Xxtea.Encrypt("DailyLogin")).Take(3));
    }

    [Fact]
    public void Daily_login_starts_over_after_29_days_and_VIP_doubles_the_first_day()
    {
        GameServer server = StartServer();
        server.Now = new DateTime(2030, 2, 1, 10, 0, 0);
        // Twenty-eight of the thirty flags are preset, so the next claim is the last day before
        // the cycle starts over.
        PlayerPrefs.SetInt("DaysCount", 28);
        PlayerPrefsX.SetIntArray(Xxtea.Encrypt("DailyLogin"), Enumerable.Range(0, 30).Select(i => i < 28 ? 1 : 0).ToArray());
        GameStatic.Vip = 1;
        // Both VIP days are set to the server time so the VIP bonus counts as current.
        GameStatic.DayVIP = GameStatic.DayVipPurchase = server.Now.Value;
        SceneWidget widget = Map();
        Dialog_DailyLogin daily = MapScene.Dialog<Dialog_DailyLogin>(widget, "Dialog_DailyLogin");

        OpenDaily(widget, daily);
        ClaimDaily(daily);
        // Claiming that day pays 6 souls to hero 0, then sets DaysCount back to 0 and clears every
        // login flag.
        Assert.Equal(6, GameStatic.HeroPrefs[0].Soul);
        Assert.Equal(0, PlayerPrefs.GetInt("DaysCount"));
        Assert.All(PlayerPrefsX.GetIntArray(Xxtea.Encrypt("DailyLogin")), flag => Assert.Equal(0, flag));

        server.Now = new DateTime(2030, 2, 2, 10, 0, 0);
        OpenDaily(widget, daily);
        ClaimDaily(daily);
        // The first day of the new cycle pays 40 diamonds, twice the 20 seen without VIP.
        Assert.Equal(40, (int)GameStatic.Diamond);
    }

    [Fact]
    public void Free_chests_open_from_the_saved_times_and_then_wait_again()
    {
        GameServer server = StartServer();
        DateTime now = new DateTime(2030, 3, 1, 12, 0, 0);
        server.Now = now;
        // Chest 1 was last opened 7 minutes ago and chest 2 21 hours ago; both are past their
        // waits, so both show Free.
        PlayerPrefs.SetString("_lastDateTime1", now.AddMinutes(-7).ToString());
        PlayerPrefs.SetString("_lastDateTime2", now.AddHours(-21).ToString());
        SceneWidget widget = Map();
        Dialog_Treasure treasure = MapScene.Dialog<Dialog_Treasure>(widget, "Dialog_Treasure");
        GameObject loading = Field<GameObject>(treasure, "LoadingPanel");
        widget.OnClickTreasure();
        Assert.True(Engine.RunUntil(() => !loading.activeSelf));
        Assert.Equal("Free", Field<Text>(treasure, "txtButton1").text);
        Assert.Equal("Free", Field<Text>(treasure, "txtButton2").text);

        treasure.OnClickTreasure1();
        treasure.OnClickTreasure2();
        Assert.True(RewardShown());
        int loot = Loot();
        Assert.True(loot > 0);
        string stamp = now.ToString("s", CultureInfo.InvariantCulture);
        // The claim times are saved in the invariant sortable format, and saving happens later in
        // the loop, hence the wait.
        Assert.True(Engine.RunUntil(() => PlayerPrefs.GetString("_lastDateTime1") == stamp && PlayerPrefs.GetString("_lastDateTime2") == stamp));
        // While chest 1 waits, its button shows the 60-diamond price instead of Free.
        Assert.Equal("(diamond)60", Field<Text>(treasure, "txtButton1").text);

        // With 0 diamonds, the paid open grants nothing.
        treasure.OnClickTreasure1();
        Assert.Equal(loot, Loot());
        Assert.Equal(0, (int)GameStatic.Diamond);

        // The wait counted down in the open dialog; the next free claim waits the whole 6 minutes again.
        Assert.True(Engine.RunUntil(() => Field<Text>(treasure, "txtButton1").text == "Free", 370f));
        // Opening it for free again refetches online time and restarts the timer, which shows
        // 05:5x a second later.
        treasure.OnClickTreasure1();
        Assert.True(Engine.RunUntil(() => !loading.activeSelf));
        Engine.Run(1f);
        Assert.Equal("(diamond)60", Field<Text>(treasure, "txtButton1").text);
        Assert.StartsWith("05:5", Field<Text>(treasure, "txtTime1").text);
    }

    [Fact]
    public void A_time_reply_that_is_not_a_date_is_taken_as_a_failed_request()
    {
        StartServer();
        SceneWidget widget = Map();
        Dialog_DailyLogin daily = MapScene.Dialog<Dialog_DailyLogin>(widget, "Dialog_DailyLogin");
        OpenDaily(widget, daily);
        ClaimDaily(daily);
        // Points the time request at an address whose reply is not a date.
        Scene.Set(daily, "OnlineTimeUrl", "https://goo.gl/missing");
        widget.OnClickDaily();
        Engine.Run(1f);
        // The failed reply shows the no-internet message. Claiming then pays nothing: DaysCount
        // stays 1 and hero 2 gets no soul.
        Assert.StartsWith("No internet", Field<Text>(daily, "txtMessage").text);
        ClaimDaily(daily);
        Assert.Equal(1, PlayerPrefs.GetInt("DaysCount"));
        Assert.Equal(0, GameStatic.HeroPrefs[2].Soul);

        Dialog_Treasure treasure = MapScene.Dialog<Dialog_Treasure>(widget, "Dialog_Treasure");
        GameObject loading = Field<GameObject>(treasure, "LoadingPanel");
        widget.OnClickTreasure();
        Assert.True(Engine.RunUntil(() => !loading.activeSelf));
        Scene.Set(treasure, "OnlineTimeUrl", "https://goo.gl/json/");
        treasure.OnClickTreasure1();
        // After the bad reply, chest 1 still shows the full 06:00 wait and its time is saved, so
        // reopening the dialog shows the paid price.
        Assert.True(Engine.RunUntil(() => !loading.activeSelf, 5f));
        Assert.Equal("06:00", Field<Text>(treasure, "txtTime1").text);
        Assert.True(PlayerPrefs.HasKey("_lastDateTime1"));
        treasure.OnClickClose();
        Assert.True(Engine.RunUntil(() => !treasure.gameObject.activeSelf, 5f));
        widget.OnClickTreasure();
        Assert.True(Engine.RunUntil(() => !loading.activeSelf, 5f));
        Assert.Equal("(diamond)60", Field<Text>(treasure, "txtButton1").text);
    }

    [Fact]
    public void Days_saved_in_one_language_are_read_in_another()
    {
        GameServer server = StartServer();
        server.Now = new DateTime(2030, 3, 15, 10, 0, 0);
        CultureInfo culture = CultureInfo.CurrentCulture;
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        try
        {
            // The first run saves the login day and the chest time under Korean formatting. The
            // second run reads them under US English.
            CultureInfo.CurrentCulture = new CultureInfo("ko-KR");
            MenuScene.Build();
            Engine.Run(0.1f);
            NewProcess();
            SceneWidget widget = Map();
            Dialog_DailyLogin daily = MapScene.Dialog<Dialog_DailyLogin>(widget, "Dialog_DailyLogin");
            OpenDaily(widget, daily);
            ClaimDaily(daily);
            widget.OnClickTreasure();
            Engine.Run(1f);
            MapScene.Dialog<Dialog_Treasure>(widget, "Dialog_Treasure").OnClickTreasure1();
            Assert.True(Engine.RunUntil(() => PlayerPrefs.HasKey("_lastDateTime1")));

            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            NewProcess();
            // Console output is captured only for the second run, so the final check sees only
            // what was printed while reading the Korean-format values.
            Console.SetOut(log);
            widget = Map();
            daily = MapScene.Dialog<Dialog_DailyLogin>(widget, "Dialog_DailyLogin");
            OpenDaily(widget, daily);
            Assert.True(Field<GameObject>(Field<DayItem[]>(daily, "dayItems")[0], "icoChecked").activeSelf);
            Dialog_Treasure treasure = MapScene.Dialog<Dialog_Treasure>(widget, "Dialog_Treasure");
            widget.OnClickTreasure();
            Engine.Run(1f);
            // The saved chest 1 time is read back correctly, so chest 1 is still waiting; chest 2,
            // never opened, stays free.
            Assert.Equal("(diamond)60", Field<Text>(treasure, "txtButton1").text);
            Assert.Equal("Free", Field<Text>(treasure, "txtButton2").text);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            Console.SetOut(console);
        }
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void Paid_chests_cost_60_150_and_2500_diamonds_and_the_rewards_are_saved()
    {
        SceneWidget widget = Map();
        GameStatic.Diamond = 2709;
        Dialog_Treasure treasure = MapScene.Dialog<Dialog_Treasure>(widget, "Dialog_Treasure");
        widget.OnClickTreasure();
        Engine.Run(1f);

        treasure.OnClickTreasure1();
        treasure.OnClickTreasure2();
        // Chests 1 and 2 cost 60 and 150, taking 2709 down to 2499. That is one short of chest 3's
        // 2500, so chest 3 changes nothing.
        Assert.Equal(2499, (int)GameStatic.Diamond);
        treasure.OnClickTreasure3();
        Assert.Equal(2499, (int)GameStatic.Diamond);
        int loot = Loot();

        GameStatic.Diamond = 2500;
        treasure.OnClickTreasure3();
        Assert.Equal(0, (int)GameStatic.Diamond);
        Assert.True(Loot() > loot);
        Dialog_List_View list = Object.FindObjectOfType<Dialog_List_View>();
        Assert.NotNull(list);
        // The reward list shows each item's count as text starting with "x".
        Assert.Contains(list.GetComponentsInChildren<Text>(), t => t.text.StartsWith("x"));

        treasure.OnClickClose();
        loot = Loot();
        NewProcess();
        // After a fresh process, DataManager reloads the diamonds and loot from prefs. Matching
        // values prove the chest rewards were saved.
        FirstScene.Make<DataManager>();
        Assert.Equal(0, (int)GameStatic.Diamond);
        Assert.Equal(loot, Loot());
    }

    [Fact]
    public void Achievements_unlock_from_the_counters_and_are_claimed_once()
    {
        // Ten enemies and twelve wins make achievement 0 claimable, and the map's notification
        // shows this as soon as the map loads.
        GameStatic.TrackingEnemiesDestroyed = 10;
        GameStatic.TrackingWined = 12;
        SceneWidget widget = Map();
        NotiOfAchievement noti = Object.FindObjectOfType<NotiOfAchievement>();
        Assert.True(Field<GameObject>(noti, "notiObject").activeSelf);
        Dialog_Achievement dialog = MapScene.Dialog<Dialog_Achievement>(widget, "Dialog_Achievement");
        widget.OnClickMission();
        Engine.Run(1f);
        dialog.ClickMissionMain();
        List<AchievementItem> items = Field<List<GameObject>>(dialog, "listItems").Select(i => i.GetComponent<AchievementItem>()).ToList();
        float[] progress = items.Select(i => Field<BaseAchievement>(i, "_achievement").Progress()).ToArray();
        // The list is sorted by progress, highest first.
        Assert.Equal(progress.OrderByDescending(p => p), progress);
        AchievementItem first = items.Single(i => Field<BaseAchievement>(i, "_achievement").Id == 0);
        AchievementItem second = items.Single(i => Field<BaseAchievement>(i, "_achievement").Id == 1);

        // Achievement 1 is at 10 of 500, so claiming it pays nothing.
        second.OnClickEarnAchievement();
        Assert.Equal(0, (int)GameStatic.Diamond);
        first.OnClickEarnAchievement();
        first.OnClickEarnAchievement();
        // Clicking achievement 0 twice pays its 5 diamonds once and marks it earned.
        Assert.Equal(5, (int)GameStatic.Diamond);
        Assert.Equal(1, GameStatic.AchievementPrefs[0].earned);
        Assert.Equal("RECEIVED", Field<TMPro.TextMeshProUGUI>(first, "txt_button").text);
        Assert.Equal("10 / 500", Field<TMPro.TextMeshProUGUI>(second, "txt_progress_reward").text);
        Assert.True(RewardShown());
        Engine.Run(0.1f);
        // The notification hides only after a frame, once no claimable achievement is left.
        Assert.False(Field<GameObject>(noti, "notiObject").activeSelf);
    }

    [Fact]
    public void Daily_achievements_are_claimed_for_their_reward_and_the_counters_reset_a_day_later()
    {
        GameStatic.TrackingDailyWined = GameStatic.TrackingEnemiesDailyDestroyed = 10;
        SceneWidget widget = Map();
        Dialog_Achievement dialog = MapScene.Dialog<Dialog_Achievement>(widget, "Dialog_Achievement");
        widget.OnClickMission();
        Engine.Run(1f);
        dialog.ClickMissionDaily();
        Assert.True(dialog.scrollMissions[1].activeSelf);
        List<DailyAchievementItem> items = Field<List<GameObject>>(dialog, "listDailyItems").Select(i => i.GetComponent<DailyAchievementItem>()).ToList();
        DailyAchievementItem win10 = items.Single(i => Field<BaseAchievementDaily>(i, "_achievement").Id == 2);
        DailyAchievementItem win30 = items.Single(i => Field<BaseAchievementDaily>(i, "_achievement").Id == 3);

        // Win-30 is at 10 of 30 and pays nothing. Win-10 pays 10 diamonds once, even when clicked
        // twice.
        win30.OnClickEarnAchievement();
        win10.OnClickEarnAchievement();
        win10.OnClickEarnAchievement();
        Engine.Run(0.1f);
        Assert.Equal(10, (int)GameStatic.Diamond);
        Assert.Equal(1, GameStatic.DailyAchievementPrefs[2].earned);
        Assert.Equal("RECEIVED", Field<Text>(win10, "txt_button").text);
        Assert.Equal("10 / 30", Field<Text>(win30, "txt_progress_reward").text);

        // Moving the saved day 25 hours back makes the next map load reset both daily counters and
        // save the current time.
        PlayerPrefs.SetString("DailyAchievementTime", DateTime.Now.AddHours(-25).ToString());
        SceneManager.LoadScene("map");
        Engine.Run(0.02f);
        widget = Map();
        Assert.Equal(0, GameStatic.TrackingDailyWined + GameStatic.TrackingEnemiesDailyDestroyed);
        Assert.True((DateTime.Now - Convert.ToDateTime(PlayerPrefs.GetString("DailyAchievementTime"))).TotalMinutes < 1);
        GameStatic.TrackingDailyWined = 10;
        dialog = MapScene.Dialog<Dialog_Achievement>(widget, "Dialog_Achievement");
        widget.OnClickMission();
        Engine.Run(1f);
        Field<List<GameObject>>(dialog, "listDailyItems").Select(i => i.GetComponent<DailyAchievementItem>())
            .Single(i => Field<BaseAchievementDaily>(i, "_achievement").Id == 2).OnClickEarnAchievement();
        // After the reset, win-10 can be claimed again, bringing the total to 20.
        Assert.Equal(20, (int)GameStatic.Diamond);
    }

    [Fact]
    public void The_last_daily_achievement_opens_when_the_other_fifteen_are_claimed()
    {
        for (int i = 0; i < 15; i++)
        {
            // Ids 0 to 13 get 1 as the second argument, and Id 14 gets 0.
            GameStatic.DailyAchievementPrefs[i] = new DailyAchievementPrefs(1, i == 14 ? 0 : 1);
        }
        SceneWidget widget = Map();
        Dialog_Achievement dialog = MapScene.Dialog<Dialog_Achievement>(widget, "Dialog_Achievement");
        widget.OnClickMission();
        Engine.Run(1f);
        List<DailyAchievementItem> items = Field<List<GameObject>>(dialog, "listDailyItems").Select(i => i.GetComponent<DailyAchievementItem>()).ToList();
        DailyAchievementItem last = items.Single(i => Field<BaseAchievementDaily>(i, "_achievement").Id == 15);

        // Id 15 pays nothing while Id 14 is unclaimed. Once Id 14 is claimed for 65, Id 15 pays
        // 100, bringing the total to 165.
        last.OnClickEarnAchievement();
        Assert.Equal(0, (int)GameStatic.Diamond);
        items.Single(i => Field<BaseAchievementDaily>(i, "_achievement").Id == 14).OnClickEarnAchievement();
        Assert.Equal(65, (int)GameStatic.Diamond);
        last.OnClickEarnAchievement();
        Assert.Equal(165, (int)GameStatic.Diamond);
    }
}

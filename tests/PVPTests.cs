/*
 * Exercises the PVP dialogs against the test game server: kingdom-name creation, the hub of ranked
 * opponents, team formation, battle history, top rank, the rank reward and the coin shop. Scenes
 * are built by hand: Scene.Dialog makes each dialog, Prefab adds templates under one inactive
 * root, and Child adds live rows. Player seeds server records with the same CreateUserPVPData form
 * the game uploads, and Record reads them back as JSON. Tests that need the player's own record
 * open the hub first, which fetches it into Dialog_PVP._playerInfoPVP.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PVPTests : GameTest
{
    /// <summary>
    /// SaveUrl is the endpoint that seeded players are posted to. Avatar is the icon they carry and
    /// the one a new kingdom is expected to get.
    /// </summary>
    private const string SaveUrl = "http://game-server.example/FrontierWar/SaveDataUser.php";
    private const string Avatar = "http://game-server.example/FrontierWar/icon.png";
    /// <summary>
    /// The inactive root keeps every template under it inactive in the hierarchy, so only copies
    /// made from the templates take part in the scene.
    /// </summary>
    private readonly GameObject prefabs;

    public PVPTests()
    {
        prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
    }

    [Fact]
    public void A_kingdom_name_creates_the_PVP_record_with_the_team_power_and_opens_the_hub()
    {
        GameServer server = StartServer();
        // The geo lookup answers with these, and they must be copied into the new record.
        server.CountryCode = "VN";
        server.TimeZone = "Asia/Ho_Chi_Minh";
        // The levels and the selected rune seed set here feed the power computed at creation.
        GameStatic.HeroPrefs[0].Level = 2;
        GameStatic.getSoldierPref(61001).Level = 2;
        GameStatic.SeedPrefs[2].unlock = 1;
        GameStatic.SeedPrefs[2].selected = 1;
        GameStatic.SeedPrefs[2].level = 3;
        Dialog_PVP hub = Hub();
        DialogCreateNamePVP dialog = NameDialog(hub);
        // The name dialog is opened by hand, because the player has no record yet.
        dialog.gameObject.SetActive(true);

        dialog.nameKingdom.text = "Stormhold";
        dialog.SubmitName();
        // Creation is done once the hub has fetched the new record.
        Assert.True(Engine.RunUntil(() => Dialog_PVP._playerInfoPVP != null, 5f));

        JObject record = Record(server, "Default");
        Assert.Equal(("Stormhold", "VN", "Asia/Ho_Chi_Minh", Avatar), ((string)record["name"], (string)record["country"], (string)record["timeZone"], (string)record["avatar"]));
        // hero 90001 at level 2: hp 550 + rune 72, armor 10, atk 44; soldier 61001 at level 2: hp 212 + 72, armor 5, atk 21
        Assert.Equal("1756", (string)record["power"]);
        // The default formation is the first hero and the first soldier.
        Assert.Equal(90001, (int)record["infoPVP"]["heroFormation"][0]["m_ID"]);
        Assert.Equal(61001, (int)record["infoPVP"]["soldierFormation"][0]["m_ID"]);
        Assert.Equal(1, GameStatic.refreshPVP);
        Assert.False(dialog.gameObject.activeSelf);
        Assert.True(hub.gameObject.activeSelf);
        // As the only player, the new kingdom ranks 1.
        Assert.Equal(("Stormhold", "1"), (hub.infoPlayer._txtName.text, hub.infoPlayer._txtRank.text));
    }

    [Fact]
    public void A_name_out_of_length_with_marks_or_without_network_gets_a_toast_and_no_hub()
    {
        Dialog_PVP hub = Hub();
        DialogCreateNamePVP dialog = NameDialog(hub);
        dialog.gameObject.SetActive(true);
        string length = "Name must be between 3 and 25 characters";
        // Names of 2 and 26 characters fall outside 3 to 25, the '#' mark is refused, and a valid
        // "abc" fails only because no server is running yet.
        foreach ((string name, string toast) in new[]
        {
            ("ab", length), (new string('a', 26), length), ("Storm#hold", "Name must not include special character"),
            ("abc", "Have an error occurred please check your network connection and restart game")
        })
        {
            dialog.nameKingdom.text = name;
            dialog.SubmitName();
            Engine.Run(0.1f);
            Assert.Equal(toast, ToastText());
            // Three seconds let each toast clear before the next case is read.
            Engine.Run(3f);
        }

        // The geo lookup answers, but the server cannot keep the record: the upload gets a 500.
        Environment.SetEnvironmentVariable("GAME_SERVER_DATA", Path.GetTempPath());
        StartServer();
        // The variable is cleared at once, since environment variables are process-wide.
        Environment.SetEnvironmentVariable("GAME_SERVER_DATA", null);
        // This resubmits "abc", still in the field from the last case.
        dialog.SubmitName();
        Engine.Run(0.1f);
        Assert.Equal("Have an error occurred please check your network connection and restart game", ToastText());
        // A failed upload keeps refreshPVP at 0, leaves the hub closed and the name dialog open.
        Assert.Equal(0, GameStatic.refreshPVP);
        Assert.False(hub.gameObject.activeSelf);
        Assert.True(dialog.gameObject.activeSelf);
    }

    [Fact]
    public void The_hub_shows_the_nearest_ranked_opponents_and_the_player_and_a_choice_shows_only_its_team()
    {
        StartServer();
        Player("p1", "Alpha", 5000);
        // These levels are raised after p1 is seeded and before p2, so only p2's stored infoPlayer
        // has levels 5 and 3. Player snapshots the prefs when it posts.
        GameStatic.HeroPrefs[0].Level = 5;
        GameStatic.HeroPrefs[1].Level = 3;
        Player("p2", "Bravo", 4000, team: Team(new[] { 90001, 90002 }, new[] { 61001, 61002, 61003 }));
        Player("Default", "Me", 3000);
        Player("p4", "Delta", 2000);
        Player("p5", "Echo", 1000);

        // With Me ranked 3 of 5 by power, the hub shows ranks 1, 2 and 4 and leaves out 5.
        Dialog_PVP hub = OpenHub(Hub());
        Assert.Equal(new[] { "Alpha 1", "Bravo 2", "Delta 4" }, hub.infoOpponent.Select(s => s._txtName.text + " " + s._txtRank.text));
        Assert.Equal("Me 3", hub.infoPlayer._txtName.text + " " + hub.infoPlayer._txtRank.text);
        Assert.Equal("Default", Dialog_PVP._playerInfoPVP.idUser);

        // Choosing an opponent swaps the hub for the info dialog, which shows only that opponent's
        // team: two heroes and three soldiers.
        hub.infoOpponent[1].ClickChoiceOpponent();
        Dialog_PVPInfo info = hub._dialogInfoOpponent.GetComponent<Dialog_PVPInfo>();
        Assert.False(hub.gameObject.activeSelf);
        Assert.True(info.gameObject.activeSelf);
        Assert.Equal("p2", Dialog_PVPInfo._playerInfoPVP.idUser);
        Assert.Equal(new[] { "Level: 5", "Level: 3" }, Rows<HeroPVPItemShow>(info._heroListPos).Select(h => h._level.text));
        Assert.Equal(3, Rows<SoldierPVPItemShow>(info._soldierListPos).Length);

        // Going back and choosing p1 rebuilds the rows with one hero and one soldier, and the old
        // rows are gone.
        info.gameObject.SetActive(false);
        hub.gameObject.SetActive(true);
        hub.infoOpponent[0].ClickChoiceOpponent();
        Engine.Run(0.1f);
        Assert.Equal(new[] { "Level: 1" }, Rows<HeroPVPItemShow>(info._heroListPos).Select(h => h._level.text));
        Assert.Single(Rows<SoldierPVPItemShow>(info._soldierListPos));
    }

    [Fact]
    public void Team_formation_takes_one_to_three_unlocked_heroes_and_soldiers_within_the_cost_and_uploads_the_power()
    {
        GameServer server = StartServer();
        FirstScene.Make<DataManager>();
        foreach (int i in new[] { 1, 2, 4 })
        {
            GameStatic.HeroPrefs[i].Unlock = 1;
        }
        GameStatic.getSoldierPref(61001).Unlock = 1;
        GameStatic.getSoldierPref(61002).Unlock = 1;
        GameStatic.getSoldierPref(61003).Unlock = 1;
        // A save that holds no record of hero 90007 or soldier 61004.
        GameStatic.HeroPrefs = GameStatic.HeroPrefs.Take(6).ToArray();
        GameStatic.SoldierPrefs = GameStatic.SoldierPrefs.Where(s => s.Id != 61004).ToArray();
        Player("p1", "Alpha", 4000);
        Player("Default", "Me", 100);
        // The team dialog gets templates and a data table of four heroes and three soldiers.
        DialogPlayerTeamInfo team = Scene.Dialog<DialogPlayerTeamInfo>(t =>
        {
            t._heroInfo = Prefab<HeroPVPItemShow>(h => h._heroesHead = new Sprite[7]).gameObject;
            t._soldierInfo = Prefab<SoldierPVPItemShow>(s => s._heroesHead = new Sprite[1]).gameObject;
            t.datableHeroes = new[] { 90001, 90002, 90003, 90005 }.Select(Hero).ToArray();
            t.datableSoldieres = new[] { 61001, 61002, 61003 }.Select(Soldier).ToArray();
        });
        DialogHeroSelectPVPController heroes = Scene.Dialog<DialogHeroSelectPVPController>(p =>
        {
            p._dialogPlayTeam = team;
            // Seven hero slots hold ids 90001 to 90007, so listHeroes[i] is hero 90001 + i.
            p.listHeroes = Enumerable.Range(90001, 7).Select(id => Child<HeroPVPSelect>(p, h => { h.idHero = id; h._dialogController = p; })).ToArray();
        });
        DialogSoldierSelectPVPController soldiers = Scene.Dialog<DialogSoldierSelectPVPController>(p =>
        {
            p._dialogPlayTeam = team;
            // The soldier costs are 1000, 1500, 800 and 500 for 61001 to 61004.
            p.listSoldier = new[] { (61001, 1000), (61002, 1500), (61003, 800), (61004, 500) }
                .Select(s => Child<SoldierPVPSelect>(p, t => { t.idSoldier = s.Item1; t.cost = s.Item2; t._dialogController = p; })).ToArray();
        });
        team._heroSelectionDialog = heroes.gameObject;
        team._soldierSelectionDialog = soldiers.gameObject;
        Dialog_PVP hub = OpenHub(Hub(team.gameObject));
        team._dialogPVP = hub;

        hub.ShowPlayerInfo(Dialog_PVP._playerInfoPVP);
        // The power shown comes from the team, not the 100 seeded for Me.
        Assert.True(team.gameObject.activeSelf);
        Assert.Equal(("1510", "Me"), (team.powerTXT.text, team.nameTxt.text));

        team.OpenHeroSelection();
        Engine.Run(0.1f);
        Assert.True(heroes.listHeroes[0].isSelected);
        // Hero 90007 has no record after the cut, so its slot is locked with level 0.
        Assert.Equal((true, "0"), (heroes.listHeroes[6].isLocked, heroes.listHeroes[6]._levelTxt.text));
        // 90001 is already selected, so the clicks pick 90002, refuse the locked 90004 and pick
        // 90003. They then refuse 90005 because three heroes are already chosen.
        foreach (int i in new[] { 1, 3, 2, 4 })
        {
            heroes.listHeroes[i].SelectHero();
        }
        Assert.Equal(new[] { 90001, 90002, 90003 }, heroes.listHeroesSelected.Select(h => h.idHero));
        // Closing the picker uploads the formation and the new power.
        heroes.CloseDialog();
        Engine.Run(0.1f);
        Assert.Equal(3, Rows<HeroPVPItemShow>(team._heroListPos).Length);
        JObject record = Record(server, "Default");
        Assert.Equal("3890", (string)record["power"]);
        Assert.Equal(new[] { 90001, 90002, 90003 }, record["infoPVP"]["heroFormation"].Select(h => (int)h["m_ID"]));
        Assert.Equal(new[] { 90001, 90002, 90003 }, Dialog_PVP._myTeamFormation.heroFormation.Select(h => h.m_ID));

        team.OpenSoldierSelection();
        Engine.Run(0.1f);
        // 61001 is already in at 1000, and adding 61002 brings the total to 1000 + 1500 = 2500.
        // 61003's 800 would reach 3300, over the 3000 cap, so it is refused, and 61004 is locked.
        soldiers.listSoldier[1].SelectSoldier();
        soldiers.listSoldier[2].SelectSoldier();
        soldiers.listSoldier[3].SelectSoldier();
        Engine.Run(0.1f);
        Assert.Equal((true, "0"), (soldiers.listSoldier[3].isLocked, soldiers.listSoldier[3]._levelTxt.text));
        Assert.Equal("Select Soldier: (<color=green>2500</color> / <color=red>3000</color>)", soldiers.txt_cost.text);
        soldiers.CloseDialog();
        Engine.Run(0.1f);
        record = Record(server, "Default");
        Assert.Equal(("4460", "4460"), ((string)record["power"], team.powerTXT.text));
        Assert.Equal(new[] { 61001, 61002 }, record["infoPVP"]["soldierFormation"].Select(h => (int)h["m_ID"]));
        // At 4460 the player now outranks Alpha's 4000.
        Assert.Equal("Default", server.GetRanking()[0]);
    }

    [Fact]
    public void The_hero_info_screen_uploads_its_fixed_team()
    {
        GameServer server = StartServer();
        FirstScene.Make<DataManager>();
        Player("Default", "Me", 100);

        // Only opening the hero info screen is needed for its team to be uploaded.
        Scene.Dialog<Dialog_PVPInfoHero>().gameObject.SetActive(true);
        Engine.Run(0.1f);

        JObject team = JObject.Parse(server.GetFormation("Default"));
        Assert.Equal(new[] { 90001, 90003, 90004 }, team["heroFormation"].Select(h => (int)h["m_ID"]));
        Assert.Equal(new[] { 62004, 62003, 62002, 63001 }, team["soldierFormation"].Select(h => (int)h["m_ID"]));
    }

    [Fact]
    public void The_history_lists_the_battles_newest_first_each_from_the_attackers_side()
    {
        StartServer();
        // The entries are an attack won as rank 3 against Bravo, then a defence lost to Delta.
        var history = new PlayerHistory
        {
            PVPHistory = new[]
            {
                new PVPHistory
                {
                    rankUser = 3, nameComperit = "Bravo", rankComperit = 2, avatarComperit = Avatar, victory = 1, isAttack = 1,
                    myTeam = new PVPFormationHistory(new[] { "90001", "61001", "61002" }, new[] { 4, 2, 2 }),
                    yourTeam = new PVPFormationHistory(new[] { "90002", "90003", "62001" }, new[] { 5, 5, 3 })
                },
                new PVPHistory
                {
                    rankUser = 2, nameComperit = "Delta", rankComperit = 4, avatarComperit = "graph.facebook.com/1234567890123456/picture?type=normal",
                    victory = 0, isAttack = 0,
                    myTeam = new PVPFormationHistory(new[] { "90004", "61003" }, new[] { 6, 1 }),
                    yourTeam = new PVPFormationHistory(new[] { "90001" }, new[] { 4 })
                }
            }
        };
        Player("Default", "Me", 3000, history: JsonUtility.ToJson(history));
        Dialog_PVP hub = OpenHub(Hub());
        HistoryPVPDialog dialog = Scene.Dialog<HistoryPVPDialog>(h =>
        {
            h._pvpHistoryBattle = Prefab<PVPHistoryItem>(i =>
            {
                i.heroItem = Prefab<SoldierTeam>(s => s.arrIcon = new Sprite[22]).gameObject;
                i.soldierItem = Prefab<SoldierTeam>(s => s.arrIcon = new Sprite[22]).gameObject;
            }).gameObject;
            h._pvpDialog = hub.gameObject;
        });

        hub.gameObject.SetActive(false);
        dialog.gameObject.SetActive(true);
        Engine.Run(0.1f);

        // The later entry is listed first.
        PVPHistoryItem[] items = Rows<PVPHistoryItem>(dialog._contentTransform);
        Assert.Equal(2, items.Length);
        // For the defence the attacker Delta comes first and the teams swap sides. Delta's side
        // shows the entry's myTeam levels 6 and 1, and the player's side shows the yourTeam level
        // 4.
        Assert.Equal("Delta 4 Me 2", Names(items[0]));
        Assert.Same(items[0].loseSprite, items[0].statusBattle.sprite);
        Assert.Equal(new[] { "6" }, Levels(items[0]._opponentHeroTransform));
        Assert.Equal(new[] { "1" }, Levels(items[0]._opponentSoldierTransform));
        Assert.Equal(new[] { "4" }, Levels(items[0]._myHeroesTransform));
        // The attack keeps its own order, Me at rank 3 against Bravo, with the win sprite.
        Assert.Equal("Me 3 Bravo 2", Names(items[1]));
        Assert.Same(items[1].winSprite, items[1].statusBattle.sprite);
        Assert.Equal(new[] { "4" }, Levels(items[1]._myHeroesTransform));
        Assert.Equal(new[] { "2", "2" }, Levels(items[1]._mySoldierTransform));
        Assert.Equal(new[] { "5", "5" }, Levels(items[1]._opponentHeroTransform));
    }

    [Fact]
    public void The_top_rank_lists_the_best_players_with_their_flags_and_the_own_entry()
    {
        StartServer();
        // The country codes are GB, an unknown ZZ, and VN for the player.
        Player("p1", "Alpha", 5000, "GB");
        Player("p2", "Bravo", 4000, "ZZ");
        Player("Default", "Me", 3000, "VN");
        Dialog_PVP hub = OpenHub(Hub());
        DialogTopRank dialog = Scene.Dialog<DialogTopRank>(d =>
        {
            d._toprankPlayer = Prefab<TopRankPlayer>().gameObject;
            d._dialogPVP = hub.gameObject;
        });

        // Flag downloads are read from console output, which is captured only while the dialog
        // opens.
        var log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            hub.gameObject.SetActive(false);
            dialog.gameObject.SetActive(true);
            Engine.Run(0.1f);
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.Equal(new[] { "1 Alpha 5000", "2 Bravo 4000", "3 Me 3000" },
            Rows<TopRankPlayer>(dialog.posTopRank).Select(r => r._rank.text + " " + r._nameUser.text + " " + r._power.text));
        Assert.Equal("3 Me 3000", dialog._rank.text + " " + dialog._nameUser.text + " " + dialog._power.text);
        string requests = log.ToString();
        // ZZ is expected to load the usa flag. The vietnam flag loads twice: once for the list row
        // and once for the own entry.
        Assert.Contains("/Flags/uk.png", requests);
        Assert.Contains("/Flags/usa.png", requests);
        Assert.Equal(2, Regex.Matches(requests, "/Flags/vietnam.png").Count);
    }

    [Fact]
    public void The_rank_reward_gives_the_band_once_and_is_refused_when_taken()
    {
        GameServer server = StartServer();
        // A fixed server clock keeps the reward window the same in every run.
        server.Now = new DateTime(2026, 12, 15, 21, 0, 0);
        FirstScene.Make<EventManager>();
        // With these powers, Me ranks 4th.
        Player("p1", "Alpha", 900);
        Player("p2", "Bravo", 800);
        Player("p3", "Charlie", 700);
        Player("Default", "Me", 600);
        Dialog_PVP hub = OpenHub(Hub());
        DialogRewardRank dialog = Scene.Dialog<DialogRewardRank>(d =>
        {
            d.DialogPVP = hub.gameObject;
            d._dialogPVPView = Resources.Load<GameObject>("ui/Dialog_View");
        });
        hub.gameObject.SetActive(false);
        dialog.gameObject.SetActive(true);
        Engine.Run(0.1f);
        Assert.Same(dialog.canReward, dialog._btnRankReward.sprite);

        dialog.Reward();
        Engine.Run(0.1f);
        // The band for rank 4 pays 200 diamonds and 35 PVP coins, listed in a view dialog, and the
        // record's isReward becomes "0".
        Assert.Equal((200, 35), ((int)GameStatic.Diamond, GameStatic.PVPCoin));
        Dialog_View view = Rows<Dialog_View>(dialog.transform).Single();
        Assert.Equal(new[] { "Diamond x200", "PVP Coin x35" }, Rows<Text>((Transform)Scene.Get(view, "parent")).Select(t => t.text));
        Assert.Same(dialog.rewarded, dialog._btnRankReward.sprite);
        Assert.Equal("0", (string)Record(server, "Default")["isReward"]);

        // A second claim is refused with the come-back toast.
        dialog.Reward();
        Engine.Run(0.1f);
        Assert.Equal("Please come back at 9:00pm to get your reward!", ToastText());

        // Reopening the dialog does not reset the claim, and the balances stay as they were after
        // the first reward.
        dialog.CloseDialog();
        dialog.gameObject.SetActive(true);
        Engine.Run(0.1f);
        dialog.Reward();
        Engine.Run(0.1f);
        Assert.Equal((200, 35), ((int)GameStatic.Diamond, GameStatic.PVPCoin));
    }

    [Fact]
    public void The_shop_sells_for_PVP_coins_keeps_sold_items_out_of_stock_and_restocks_for_20_diamonds()
    {
        FirstScene.Make<EventManager>();
        GameStatic.PVPCoin = 100;
        GameStatic.Diamond = 30;
        DialogShopPVP shop = Shop();
        shop.gameObject.SetActive(true);
        Engine.Run(0.1f);
        ItemShopPVP[] items = Rows<ItemShopPVP>(shop._contentPos);
        Assert.Equal(10, items.Length);

        // Item 8 is the potion, and its shown price is what the purchase must take.
        ItemShopPVP potion = items[8];
        int price = int.Parse(potion.priceTxt.text);
        potion.BuyItem();
        Engine.Run(0.1f);
        Assert.Equal(100 - price, GameStatic.PVPCoin);
        Assert.Equal(potion._valueTxt.text, "x" + (int)GameStatic.Potion);
        Assert.Equal((100 - price).ToString(), shop.moneyPVPTxt.text);
        Assert.True(potion._outOfStock.gameObject.activeSelf);
        // A sold-out item cannot be bought again, so the coins stay the same.
        potion.BuyItem();
        Assert.Equal(100 - price, GameStatic.PVPCoin);

        // Restocking costs 20 diamonds, taking 30 down to 10, and clears every out-of-stock mark.
        shop.RefreshItem();
        Engine.Run(0.1f);
        Assert.Equal(10, (int)GameStatic.Diamond);
        items = Rows<ItemShopPVP>(shop._contentPos);
        Assert.Equal(10, items.Length);
        Assert.All(items, i => Assert.False(i._outOfStock.gameObject.activeSelf));

        // Prices and stock must survive closing and reopening the shop.
        items[8].BuyItem();
        string[] prices = items.Select(i => i.priceTxt.text).ToArray();
        shop.CloseDialog();
        shop.gameObject.SetActive(true);
        Engine.Run(0.1f);
        items = Rows<ItemShopPVP>(shop._contentPos);
        Assert.Equal(prices, items.Select(i => i.priceTxt.text));
        Assert.True(items[8]._outOfStock.gameObject.activeSelf);
    }

    [Fact]
    public void Without_enough_coins_or_diamonds_nothing_is_bought_or_restocked()
    {
        FirstScene.Make<EventManager>();
        // 3 coins buy nothing here, and 19 diamonds are one short of the 20 a restock costs.
        GameStatic.PVPCoin = 3;
        GameStatic.Diamond = 19;
        DialogShopPVP shop = Shop();
        shop.gameObject.SetActive(true);
        Engine.Run(0.1f);
        ItemShopPVP[] items = Rows<ItemShopPVP>(shop._contentPos);
        string[] prices = items.Select(i => i.priceTxt.text).ToArray();

        items[8].BuyItem();
        shop.RefreshItem();
        Engine.Run(0.1f);

        Assert.Equal("Not enough diamond!", ToastText());
        Assert.Equal((3, 19, 0), (GameStatic.PVPCoin, (int)GameStatic.Diamond, (int)GameStatic.Potion));
        Assert.False(items[8]._outOfStock.gameObject.activeSelf);
        // A refused restock keeps the same items and prices.
        Assert.Equal(prices, Rows<ItemShopPVP>(shop._contentPos).Select(i => i.priceTxt.text));
    }

    #region Scene parts
    /// <summary>
    /// A prefab as the scene refers to it: never active itself; its copies are.
    /// </summary>
    private T Prefab<T>(Action<T> setup = null) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        go.transform.SetParent(prefabs.transform, false);
        T component = go.AddComponent<T>();
        // setup runs before FillPlaceholders here, so the arrays it sizes are in place when
        // placeholders are filled; Child does the reverse.
        setup?.Invoke(component);
        Assets.FillPlaceholders(component);
        return component;
    }

    private static T Child<T>(Component parent, Action<T> setup) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        go.transform.SetParent(parent.transform, false);
        T component = go.AddComponent<T>();
        Assets.FillPlaceholders(component);
        // setup runs last, so the values it sets are the ones the row keeps.
        setup(component);
        return component;
    }

    private static T[] Rows<T>(Transform parent) where T : Component
    {
        // Only direct children are read, so rows nested inside a template are not counted, and
        // children without a T are skipped.
        return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).GetComponent<T>()).Where(c => c != null).ToArray();
    }

    private Dialog_PVP Hub(GameObject playerDialog = null)
    {
        Dialog_PVPInfo info = Scene.Dialog<Dialog_PVPInfo>(d =>
        {
            d._heroInfo = Prefab<HeroPVPItemShow>(h => h._heroesHead = new Sprite[7]).gameObject;
            d._soldierInfo = Prefab<SoldierPVPItemShow>(s => s._heroesHead = new Sprite[1]).gameObject;
        });
        return Scene.Dialog<Dialog_PVP>(hub =>
        {
            // Three opponent slots and one player slot are created, each wired back to the hub.
            hub.infoOpponent = Enumerable.Range(0, 3).Select(i => Child<InforPlayerPVP>(hub, s => s._dialogPVP = hub)).ToArray();
            hub.infoPlayer = Child<InforPlayerPVP>(hub, s => s._dialogPVP = hub);
            hub._dialogInfoOpponent = info.gameObject;
            // This stays null unless a test needs the team dialog.
            hub._dialohInfoPlayer = playerDialog;
        });
    }

    private static Dialog_PVP OpenHub(Dialog_PVP hub)
    {
        hub.gameObject.SetActive(true);
        // Activating the hub makes it fetch the player's record, and up to 5 s is allowed for
        // that.
        Assert.True(Engine.RunUntil(() => Dialog_PVP._playerInfoPVP != null, 5f));
        return hub;
    }

    private DialogCreateNamePVP NameDialog(Dialog_PVP hub)
    {
        return Scene.Dialog<DialogCreateNamePVP>(d =>
        {
            // The record's power at creation comes from these helper stats.
            d.heroItem = Hero(90001);
            d.soldierItem = Soldier(61001);
            d.dialogPVP = hub.gameObject;
        });
    }

    private DialogShopPVP Shop()
    {
        return Scene.Dialog<DialogShopPVP>(s => s.ShopItem = Prefab<ItemShopPVP>(i =>
        {
            i.avatarItem = new Sprite[29];
            i.bgItem = new Sprite[3];
        }).gameObject);
    }

    /// <summary>
    /// Hero stats: hp 500 for 90001, 100 more for each later id, atk 40, armor 10, ratio 1.1.
    /// </summary>
    private static HeroItemBase Hero(int id)
    {
        // For example, Hero(90003) has hp 700. The 1.1 ratios give hero 90001 hp 550 and atk 44 at
        // level 2.
        return new HeroItemBase { id = id, baseHp = 500 + (id - 90001) * 100, baseAtk = 40, baseArmor = 10, baseHpRatio = 1.1f, baseAtkRatio = 1.1f };
    }

    /// <summary>
    /// Soldier stats: hp 200 for 61001, 100 more for each later id, atk 20, armor 5.
    /// </summary>
    private static SoldierItemBase Soldier(int id)
    {
        // For example, Soldier(61003) has hp 400.
        return new SoldierItemBase { id = id, baseHp = 200 + (id - 61001) * 100, baseAtk = 20, baseArmor = 5 };
    }
    #endregion

    #region Server records
    /// <summary>
    /// A player who made a kingdom name: the CreateUserPVPData upload, with the current prefs as infoPlayer.
    /// </summary>
    private static void Player(string id, string name, int power, string country = "US", string team = null, string history = "")
    {
        var form = new WWWForm();
        form.AddField("CreateUserPVPData", string.Empty);
        form.AddField("idUser", id);
        form.AddField("name", name);
        form.AddField("avatar", Avatar);
        form.AddField("country", country);
        form.AddField("power", power);
        // infoPlayer snapshots the prefs at the moment the form is posted.
        form.AddField("infoPlayer", JsonUtility.ToJson(new UserSavePVPData { HeroPrefs = GameStatic.HeroPrefs, SoldierPrefs = GameStatic.SoldierPrefs }));
        // Without a given team, the player fields hero 90001 and soldier 61001.
        form.AddField("teamFormation", team ?? Team(new[] { 90001 }, new[] { 61001 }));
        form.AddField("pvpHistory", history);
        // The server answers "OK" once the record is kept.
        Assert.Equal("OK", new WWW(SaveUrl, form).text);
    }

    private static string Team(int[] heroes, int[] soldiers)
    {
        return JsonUtility.ToJson(new TeamFormation
        {
            heroFormation = heroes.Select(h => new HeroFormation(h)).ToArray(),
            soldierFormation = soldiers.Select(s => new SoldierFormation(s)).ToArray()
        });
    }

    private static JObject Record(GameServer server, string id)
    {
        return JObject.Parse(server.GetPVPRecord(id));
    }
    #endregion

    private static string Names(PVPHistoryItem item)
    {
        return string.Join(" ", item._nameMyTeam.text, item._myRank.text, item._nameOpponentTeam.text, item._opponentRank.text);
    }

    private static string[] Levels(Transform team)
    {
        return Rows<SoldierTeam>(team).Select(s => s.level.text).ToArray();
    }

    private static string ToastText()
    {
        Toast toast = UnityEngine.Object.FindObjectOfType<Toast>();
        // Returns null when no toast is showing.
        return toast == null ? null : ((Text)Scene.Get(toast, "txtMessage")).text;
    }
}

using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The PVP battle against a ranked opponent (scene "PVPMode") and the Photon arena.
/// </summary>
public class ArenaTests : GameTest
{
    /// <summary>
    /// Battle posts to SaveUrl and reads from RankUrl, so the server started by StartServer must
    /// answer both.
    /// </summary>
    private const string SaveUrl = "http://game-server.example/FrontierWar/SaveDataUser.php";
    private const string RankUrl = "http://games.example/FrontierWar/PVPController.php";

    /// <summary>
    /// Shown reads a GameObject field of the UI manager by name through Scene.Get. It reports
    /// activeSelf, the object's own flag, whatever its parents' state.
    /// </summary>
    private static bool Shown(UIManager ui, string field)
    {
        return ((GameObject)Scene.Get(ui, field)).activeSelf;
    }

    /// <summary>
    /// A tap on the screen's middle row (1920 x 1080): the battle camera at 0 shows x -8.9 to 8.9.
    /// </summary>
    private static void Tap(float screenX)
    {
        // At y 540, the middle of the 1080 rows, the camera stub maps x to camera x + (screenX /
        // 1920 − 0.5) × 17.8. So 1920 gives camera x + 8.9, and 1200 gives camera x + 2.225.
        Input.mousePosition = new Vector3(screenX, 540f, 0f);
        // The button stays down through 0.1 s of simulated time before release, so updates in that
        // span see it held.
        Input.SetMouseButton(0, true);
        Engine.Run(0.1f);
        Input.SetMouseButton(0, false);
    }

    /// <summary>
    /// The opponent's record on the server with his team's heroes and soldiers among his other units,
    /// chosen on the PVP screen from the server's reply, then the battle started from the info dialog's button.
    /// </summary>
    private static PVPController Battle(HeroPrefs[] heroes, params SoldierPrefs[] soldiers)
    {
        var form = new WWWForm();
        form.AddField("CreateUserPVPData", string.Empty);
        form.AddField("idUser", "rival");
        form.AddField("name", "Rival");
        form.AddField("power", 2000);
        // The infoPlayer record also carries hero 90007 and soldier 50001, units the team
        // formation below does not list.
        form.AddField("infoPlayer", JsonUtility.ToJson(new UserSavePVPData
        {
            HeroPrefs = heroes.Append(new HeroPrefs(EnumID.PlayerID.ID_90007, 0, 1, 0, 0)).ToArray(),
            SoldierPrefs = soldiers.Append(new SoldierPrefs(50001, "ID_50001", 0, 1, 1, 0)).ToArray()
        }));
        // Only the given heroes and soldiers go into the formation, by id. The first test's exact
        // count of fielded soldiers therefore shows the extra units stay out of the battle.
        form.AddField("teamFormation", JsonUtility.ToJson(new TeamFormation
        {
            heroFormation = heroes.Select(h => new HeroFormation((int)h.Id)).ToArray(),
            soldierFormation = soldiers.Select(s => new SoldierFormation(s.Id)).ToArray()
        }));
        // The save must be acknowledged with OK before the record is requested.
        Assert.Equal("OK", new WWW(SaveUrl, form).text);
        string reply = new WWW(RankUrl + "?GetUserPVP&userID=rival").text;
        // The reply is passed through FixJson before parsing, and its first entry must be set as
        // the dialog's player info before StartBattlePVP is called.
        Dialog_PVPInfo._playerInfoPVP = JsonHelper.FromJson<PlayerInfomation>(JsonHelper.FixJson(reply))[0];

        Scene.Dialog<Dialog_PVPInfo>().StartBattlePVP();
        Assert.True(GameStatic.isPVPMode);
        // The scene switch to PVPMode is awaited for at most one second of simulated time before
        // PVPScene.Build collects the battle.
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "PVPMode", 1f));
        return PVPScene.Build();
    }

    #region PVP battle
    [Fact]
    public void A_PVP_battle_fields_the_opponent_s_team_at_its_levels_both_sides_fight_and_the_win_saves_and_returns_to_the_map()
    {
        StartServer();
        GameStatic.HeroPrefs[0].Level = 10;
        PVPController pvp = Battle(new[] { new HeroPrefs(EnumID.PlayerID.ID_90004, 1, 3, 0, 0) },
            new SoldierPrefs(61002, "Guardian", 2, 1, 2, 0), new SoldierPrefs(62001, "Hunter", 1, 1, 4, 0));
        GameManager gm = pvp._gameManager;
        UIManager ui = gm.uiManager;
        // The win must store this count; it is read back encrypted after the victory.
        GameStatic.Diamond = 77;

        PlayerController rival = gm.listPVPEnemy[0].GetComponent<PlayerController>();
        // listPVPEnemy holds the opponent's hero first, then his soldiers in formation order.
        SoldierController[] soldiers = gm.listPVPEnemy.Skip(1).Select(g => g.GetComponent<SoldierController>()).ToArray();
        // The expected hp takes the level from the third HeroPrefs argument, 3 here, and from the
        // fifth SoldierPrefs argument, 2 for the Guardian and 4 for the Hunter. Comparing whole
        // sequences also proves exactly two soldiers were fielded.
        Assert.Equal((EnumID.PlayerID.ID_90004, (float)Formula.CalcHpHero(680, 1.08f, 3), true), (rival.selfID, rival.hp, rival.isEnemy));
        Assert.Equal(new[] { (EnumID.SoldierID.ID_61002, Formula.CalcHpSoldier(260, 2)), (EnumID.SoldierID.ID_62001, Formula.CalcHpSoldier(150, 4)) },
            soldiers.Select(s => (s.selfID, (int)s.hp)));
        Assert.All(gm.listPVPEnemy, g => Assert.Equal(("Monster", LayerMask.NameToLayer("Monster_Layer")), (g.tag, g.layer)));
        Assert.All(soldiers, s => Assert.Equal("Soldier_Layer", s._nameLayerMask));

        Image heroBar = (Image)Scene.Get(ui, "imgFillHealthPlayer");
        // This waits for the first damage to the opponent's side, seen as his bar dropping below
        // full.
        Assert.True(Engine.RunUntil(() => pvp._enemyHealthBar.fillAmount < 1f, 40f));
        PlayerController hero = gm.listCampA.Select(g => g.GetComponent<PlayerController>()).Single(p => p != null);
        // The enemy bar divides the remaining enemy health by the summed hp of his hero and
        // soldiers. The player bar instead divides by the scene's fixed PVPScene.Health.
        Assert.Equal(pvp.healthCurrentEnemy / (rival.hp + soldiers.Sum(s => s.hp)), pvp._enemyHealthBar.fillAmount);
        Assert.Equal(pvp.healthCurrentPlayer / PVPScene.Health, pvp._playerHealthBar.fillAmount);
        // Camp B holds no MonsterController in a PVP battle; only the opponent's team fights
        // there.
        Assert.DoesNotContain(gm.listCampB, g => g.GetComponent<MonsterController>() != null);

        DialogWinPVP win = BattleScene.Dialog<DialogWinPVP>(ui, "dialogGameWined");
        Assert.True(Engine.RunUntil(() => win.gameObject.activeSelf, 60f));
        Assert.Equal(1, GameStatic.IsWinOrLose);
        Assert.True(pvp.healthCurrentEnemy <= 0f);
        Assert.False(Shown(ui, "dialogGameEnded"));
        // The hero's own bar follows his hp ratio, compared to 3 decimals.
        Assert.Equal(hero.CurrentHp / hero.hp, heroBar.fillAmount, 3);
        // Both the key and the stored value are Xxtea-encrypted strings, so the key is encrypted
        // before the lookup and the value decrypted after it.
        Assert.Equal("77", Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("Diamond"))));
        // The third star and the back button are checked only after another 1.5 s of simulated
        // time.
        Engine.Run(1.5f);
        Assert.True(((GameObject)Scene.Get(win, "star_3")).activeSelf);
        Assert.True(((Button)Scene.Get(win, "btnBack")).interactable);

        win.OnClickBackMap();
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "map", 5f));
    }

    [Fact]
    public void The_player_s_side_loses_the_hp_its_units_had_left_and_the_battle_when_none_is_left()
    {
        StartServer();
        PVPController pvp = Battle(new HeroPrefs[0], new SoldierPrefs(61001, "Swordsman", 1, 1, 1, 0));
        GameManager gm = pvp._gameManager;
        UIManager ui = gm.uiManager;
        Assert.True(Engine.RunUntil(() => gm.listCampA.Any(g => g.GetComponent<PlayerController>() != null), 5f));
        PlayerController hero = gm.listCampA.Select(g => g.GetComponent<PlayerController>()).Single(p => p != null);

        // Lethal damage removes only the hp the hero still had, not the 100000 dealt. With 1000
        // left and 300 hp on the hero, 700 should remain.
        float health = pvp.healthCurrentPlayer - hero.CurrentHp;
        hero.iHealth.ApplyDamage(100000);
        Assert.Equal(health, pvp.healthCurrentPlayer, 3);
        Assert.Equal(health / PVPScene.Health, pvp._playerHealthBar.fillAmount, 3);
        // While health is left, IsWinOrLose reads −1.
        Assert.Equal(-1, GameStatic.IsWinOrLose);

        // After his death the hero must come back, active and alive, within 32 s. The second kill
        // then takes what remains and sets IsWinOrLose to 0.
        Assert.True(Engine.RunUntil(() => hero.gameObject.activeSelf && !hero.isDead, 32f));
        hero.iHealth.ApplyDamage(100000);
        Assert.Equal(0, GameStatic.IsWinOrLose);
        // One more short run lets the ended dialog appear, and the won dialog must stay hidden.
        Engine.Run(0.1f);
        Assert.True(Shown(ui, "dialogGameEnded"));
        Assert.False(Shown(ui, "dialogGameWined"));
    }

    [Fact]
    public void The_opponent_s_hero_heads_for_camp_A_and_a_tap_moves_only_the_player_s_hero()
    {
        StartServer();
        GameManager gm = Battle(new[] { new HeroPrefs(EnumID.PlayerID.ID_90001, 1, 1, 0, 0) })._gameManager;
        Transform rival = gm.listPVPEnemy[0].transform;
        Assert.True(Engine.RunUntil(() => gm.listCampA.Any(g => g.GetComponent<PlayerController>() != null), 5f));
        Transform hero = gm.listCampA.Single(g => g.GetComponent<PlayerController>() != null).transform;
        float rivalX = rival.position.x;
        // The opponent's hero starts left of x 3 and must not move right after the tap. A tap at
        // the screen's right edge sends only the player's hero past x 3.
        Assert.True(rivalX < 3f);

        Tap(1920f);
        Engine.Run(0.5f);
        Assert.True(rival.position.x <= rivalX);
        Assert.True(Engine.RunUntil(() => hero.position.x > 3f, 15f));
    }

    [Fact]
    public void A_team_of_less_than_the_scene_s_1000_health_is_beaten_when_its_last_unit_dies()
    {
        StartServer();
        GameStatic.HeroPrefs[0].Level = 10;
        SoldierBase[] team = Battle(new[] { new HeroPrefs(EnumID.PlayerID.ID_90001, 1, 2, 0, 0) },
            new SoldierPrefs(61001, "Swordsman", 1, 1, 1, 0), new SoldierPrefs(62001, "Hunter", 1, 1, 1, 0))
            ._gameManager.listPVPEnemy.Select(g => g.GetComponent<SoldierBase>()).ToArray();
        // Four seconds let both sides spawn before the tap sends the player's hero about 2.2 units
        // right of the camera's x.
        Engine.Run(4f);
        Tap(1200f);

        // The test ends on every listed unit being dead, not on a health total.
        Assert.True(Engine.RunUntil(() => team.All(u => u.isDead), 90f));
        Assert.Equal(1, GameStatic.IsWinOrLose);
    }

    /// <summary>
    /// The player's hero is left to himself against a team at level 30: the team kills him, waits at
    /// camp A while he is dead and kills him again when he is back.
    /// </summary>
    [Theory]
    [InlineData(new[] { 90001, 90002, 90003 }, new int[0])]
    [InlineData(new int[0], new[] { 61001, 61002, 62001 })]
    public void A_strong_team_fights_the_player_s_hero_not_camp_A_or_tower_A_and_empties_his_bar(int[] heroes, int[] soldiers)
    {
        StartServer();
        // Every unit is set to level 30, and each soldier's name is just its id as text.
        GameManager gm = Battle(heroes.Select(id => new HeroPrefs((EnumID.PlayerID)id, 1, 30, 0, 0)).ToArray(),
            soldiers.Select(id => new SoldierPrefs(id, id.ToString(), 1, 1, 30, 0)).ToArray())._gameManager;
        Transform[] team = gm.listPVPEnemy.Select(g => g.transform).ToArray();
        Assert.True(Engine.RunUntil(() => gm.listCampA.Any(g => g.GetComponent<PlayerController>() != null), 10f));

        // The condition needs the player's hero gone from camp A while every opponent unit stands
        // left of camp A's x plus 0.5. It only holds once the team has come all the way to camp A.
        Assert.True(Engine.RunUntil(() => !gm.listCampA.Any(g => g.GetComponent<PlayerController>() != null)
            && team.All(t => t.position.x < gm.campAPos.x + 0.5f), 30f));
        // Only later, once the player's side has nothing left, does IsWinOrLose reach 0.
        Assert.True(Engine.RunUntil(() => GameStatic.IsWinOrLose == 0, 40f));
    }

    /// <summary>
    /// Skill 4 of heroes 90002 (two archers) and 90006 (a spirit), cast by camp B and tower B with an
    /// opponent's soldier in the helper's reach.
    /// </summary>
    [Theory]
    [InlineData(1)]
    [InlineData(5)]
    public void A_hero_s_helper_passes_over_camp_B_and_tower_B_to_the_opponent_s_soldier_in_its_reach(int hero)
    {
        StartServer();
        // heroSelected picks the player's hero by index, 1 or 5 here.
        GameStatic.heroSelected = hero;
        GameManager gm = Battle(new HeroPrefs[0], new SoldierPrefs(61001, "Swordsman", 1, 1, 1, 0))._gameManager;
        SoldierBase soldier = gm.listPVPEnemy.Single().GetComponent<SoldierBase>();
        Assert.True(Engine.RunUntil(() => gm.listCampA.Any(g => g.GetComponent<PlayerController>() != null), 10f));
        PlayerController player = gm.listCampA.Select(g => g.GetComponent<PlayerController>()).Single(p => p != null);
        // The soldier stands 1.5 units right of the hero and is stunned so that it stays there.
        // The hero is deactivated right after casting, so only the skill's helper can kill it
        // within the 5 s.
        soldier.transform.position = new Vector3(18f, -1f, -1f);
        soldier.iEffect.Stun(10f);
        player.transform.position = new Vector3(16.5f, -1f, -1f);
        player.iAttack.Skill4();
        player.gameObject.SetActive(false);
        Assert.True(Engine.RunUntil(() => soldier.isDead, 5f));
    }
    #endregion

    #region Arena
    [Fact]
    public void The_arena_starts_on_its_map_spawns_through_Photon_raises_gold_and_keeps_the_camps_by_view_id()
    {
        // Tutorial step 1 is marked done before the scene is built. The arena then opens the next
        // tutorial dialog and marks step 2.
        GameStatic.Tutorials[1] = 1;
        GameManagerArena gm = PVPScene.Arena();
        UIManager ui = gm.uiManager;
        Assert.StartsWith("map_cd_01_001", gm.mapObject.name);
        Assert.True(Engine.RunUntil(() => Shown(ui, "dialogTutorial"), 5f));
        Assert.Equal(1, GameStatic.Tutorials[2]);
        BattleScene.Dialog<Dialog_Tutorial>(ui, "dialogTutorial").OnClickClose();
        Engine.Run(1.5f);
        // After the dialog is closed and 1.5 s have run, the time scale is 1.
        Assert.Equal(1f, Time.timeScale);

        PlayerControllerArena hero = gm.listCampA.Select(g => g.GetComponent<PlayerControllerArena>()).Single(p => p != null);
        // The player's hero takes view id 1001, and his three soldiers 1002 to 1004 in spawn
        // order.
        Assert.Equal((EnumID.PlayerID.ID_90001, 1001, "Soldier"), (hero.selfID, hero.photonView.viewID, hero.tag));
        Assert.Equal(gm.campAPos.x + 2f, hero.transform.position.x);
        GameObject[] units = gm.listCampA.Where(g => g.GetComponent<SoldierControllerArena>() != null).ToArray();
        Assert.Equal(new[] { 1002, 1003, 1004 }, units.Select(u => u.GetPhotonView().viewID));
        Assert.All(units, u => Assert.Equal((EnumID.SoldierID.ID_50001, (float)Formula.CalcHpSoldier(180, 1)),
            (u.GetComponent<SoldierControllerArena>().selfID, u.GetComponent<SoldierControllerArena>().hp)));
        float start = units[0].transform.position.x;

        // Gold is sampled after a first half second. Three more seconds must add exactly three
        // times goldPerSecond: with 5 per second, 15.
        Engine.Run(0.5f);
        int gold = GameStatic.CurrentGold;
        Engine.Run(3f);
        Assert.Equal(gold + 3 * gm.goldPerSecond, GameStatic.CurrentGold);
        Assert.True(units[0].transform.position.x > start);

        // Read back as the opponent's client: its camp A is rebuilt from the view ids.
        var stream = new PhotonStream(true);
        gm.OnPhotonSerializeView(stream, new PhotonMessageInfo());
        stream.isWriting = false;
        gm.isEnemy = true;
        gm.OnPhotonSerializeView(stream, new PhotonMessageInfo());
        // Rebuilding from the stream matches the soldier units alone, without the hero. Only the
        // soldiers' view ids travel in the camp list.
        Assert.Equal(units, gm.listCampA);
    }

    [Fact]
    public void On_the_enemy_side_the_arena_spawns_on_the_monsters_side_and_a_killed_unit_leaves_its_camp_and_the_network()
    {
        GameManagerArena gm = PVPScene.Arena();
        // isEnemy is set before the first frame runs, so the spawn happens on the monsters' side.
        gm.isEnemy = true;
        // The walkable area ends at camp B's height, so part of the spawn area beside it is off it.
        Engine.Run(0.1f);
        Vector2[] walkable = gm.mapObject.polyNav2D.GetComponent<PolyNav2D>().points;
        // The top edge of the walkable polygon is lowered to camp B's height, so every unit
        // spawned must lie at or below it.
        walkable[2].y = walkable[3].y = gm.campBPos.y;
        Assert.True(Engine.RunUntil(() => gm.listCampB.Any(g => g.GetComponent<PlayerControllerArena>() != null), 5f));

        PlayerControllerArena hero = gm.listCampB.Select(g => g.GetComponent<PlayerControllerArena>()).Single(p => p != null);
        Assert.Equal(("Monster", LayerMask.NameToLayer("Monster_Layer"), true), (hero.tag, hero.gameObject.layer, hero.isEnemy));
        Assert.Equal(gm.campAPos.x + 17f, hero.transform.position.x);
        SoldierControllerArena[] units = gm.listCampB.Select(g => g.GetComponent<SoldierControllerArena>()).Where(u => u != null).ToArray();
        Assert.Equal(3, units.Length);
        // selfLayerMask must be the single bit of Monster_Layer, 1 shifted left by the layer's
        // number.
        Assert.All(units, u => Assert.Equal(("Monster", true, "Soldier_Layer", 1 << LayerMask.NameToLayer("Monster_Layer")),
            (u.tag, u.isEnemy, u._nameLayerMask, (int)u.selfLayerMask)));
        Assert.All(units, u => Assert.InRange(u.transform.position.x, gm.campBPos.x - 1.5f, gm.campBPos.x - 1f));
        Assert.All(units, u => Assert.True(u.transform.position.y <= gm.campBPos.y));
        Assert.DoesNotContain(gm.listCampA, g => g.GetComponent<SoldierControllerArena>() != null);

        SoldierControllerArena unit = units[0];
        int viewID = unit.photonView.viewID;
        unit.iHealth.ApplyDamage(100000);
        Assert.True(unit.isDead);
        // A killed unit leaves camp B at once, while the object itself is destroyed only within
        // the next second. After that, Unity-style equality with null holds, and its view id is no
        // longer found.
        Assert.DoesNotContain(unit.gameObject, gm.listCampB);
        Engine.Run(1f);
        Assert.True(unit == null);
        Assert.Null(PhotonView.Find(viewID));

        // Read back as the opponent's client: its camp B is rebuilt from the view ids still in the scene.
        var stream = new PhotonStream(true);
        gm.OnPhotonSerializeView(stream, new PhotonMessageInfo());
        stream.isWriting = false;
        gm.isEnemy = false;
        gm.OnPhotonSerializeView(stream, new PhotonMessageInfo());
        // The enemy's read rebuilds camp B from the two survivors only, in their original order.
        Assert.Equal(units.Skip(1).Select(u => u.gameObject), gm.listCampB);
    }
    #endregion
}

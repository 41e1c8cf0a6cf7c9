/*
 * Builds the battle scene and runs it through simulated frames, then checks what the player's
 * units do as time passes. Engine.Run advances a fixed span of time, and Engine.RunUntil advances
 * until its condition holds or its time limit runs out. Each test sets the static GameStatic
 * values it needs, such as gold, diamonds, prefs and the selected hero, before acting. Scene.Get
 * reads a private field by its name. Inputs arrive as direct calls on buttons and units, or as
 * taps that are turned from world points into screen pixels.
 */
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The player's units in battle: soldiers, the castle upgrade, the hero and his skills, the castle
/// support skills, the bag items and the pick-ups.
/// </summary>
public class UnitTests : GameTest
{
    /// <summary>
    /// The scene built and the battle started (the first wave is out).
    /// </summary>
    private static GameManager Battle()
    {
        // Every battle test starts here. Waiting for idxWave to reach 1 means the first wave has
        // been sent when the test begins, and the assert fails the test at once if that does not
        // happen within 5 simulated seconds.
        GameManager gm = BattleScene.Build();
        Assert.True(Engine.RunUntil(() => gm.idxWave == 1, 5f));
        return gm;
    }

    private static T[] Units<T>(GameManager gm) where T : Component
    {
        // Camp A holds more than one kind of object. Asking each one for T and dropping the nulls
        // keeps only the units of the wanted kind, for example only the soldiers or only the hero.
        return gm.listCampA.Select(g => g.GetComponent<T>()).Where(u => u != null).ToArray();
    }

    private static MonsterController[] Monsters(GameManager gm)
    {
        // Camp B also holds the enemy camp and tower B, which have no MonsterController, so the
        // null filter leaves only monsters.
        return gm.listCampB.Select(g => g.GetComponent<MonsterController>()).Where(m => m != null).ToArray();
    }

    private static MonsterController Spawn(GameManager gm, int id, Vector3 position)
    {
        // The monster prefab is loaded by its numeric id from the npc/monster resources and placed
        // through the pool.
        gm.PoolSpawnMonster(Resources.Load<GameObject>("npc/monster/" + id), position, Quaternion.identity);
        // The new monster is taken as the last entry of listCampB, so this depends on
        // PoolSpawnMonster adding it to the end of that list.
        return gm.listCampB.Last().GetComponent<MonsterController>();
    }

    /// <summary>
    /// A tap on a world point of the battle camera (at 0, 0, size 5, 1920 x 1080).
    /// </summary>
    private static void Tap(Vector2 world)
    {
        // An orthographic size of 5 gives a view 10 units high and 10 × 1920 / 1080 ≈ 17.78 units
        // wide, centred on 0. For example, world (8, -1) becomes x = (8 / 17.78 + 0.5) × 1920 ≈
        // 1824 and y = (-0.1 + 0.5) × 1080 = 432.
        Input.mousePosition = new Vector3((world.x / (10f * 1920f / 1080f) + 0.5f) * 1920f, (world.y / 10f + 0.5f) * 1080f, 0f);
        // The press and the release each get 0.1 s of frames, so the game sees the button down in
        // one frame and up in a later one.
        Input.SetMouseButton(0, true);
        Engine.Run(0.1f);
        Input.SetMouseButton(0, false);
        Engine.Run(0.1f);
    }

    private static bool Shown(UIManager ui, string field)
    {
        // Only activeSelf is checked, so an object whose parent is hidden still counts as shown.
        return ((GameObject)Scene.Get(ui, field)).activeSelf;
    }

    [Fact]
    public void A_summoned_soldier_costs_gold_fights_the_monsters_and_its_death_lowers_the_price_again()
    {
        GameManager gm = Battle();
        BtnSummon summon = BattleScene.UnlockSummon(0).arrBtnSummon[0];
        // Slot 0 is set to soldier 61001, and the short run lets the button show its price before
        // any click.
        summon.InitView(0, EnumID.SoldierID.ID_61001);
        Engine.Run(0.1f);
        // 90 gold is below the first price of 100, so the click must not summon.
        GameStatic.CurrentGold = 90;
        summon.OnClickSummon();
        Assert.Empty(Units<SoldierController>(gm));

        GameStatic.CurrentGold = 1000;
        summon.OnClickSummon();
        SoldierController soldier = Units<SoldierController>(gm).Single();
        Assert.Equal(EnumID.SoldierID.ID_61001, soldier.selfID);
        Assert.Equal(Formula.CalcHpSoldier(180, 1), soldier.hp);
        Assert.Equal(900, GameStatic.CurrentGold);
        // The price shown rises by 100 for each living soldier: 100 before this summon, 200 while
        // one lives.
        Assert.Equal("200", summon.txtGold.text);
        Assert.Equal(1, GameStatic.TrackingDailySoldierCalled);
        // Another click right after the first, with 900 gold left, must not add a second soldier.
        summon.OnClickSummon();
        Assert.Single(Units<SoldierController>(gm));

        Assert.True(Engine.RunUntil(() => GameStatic.TrackingEnemiesDestroyedBySoldier == 1, 40f));
        // The soldier must have walked past x 5 toward the enemy while fighting.
        Assert.True(soldier.transform.position.x > 5f);
        Assert.True(Engine.RunUntil(() => soldier.isDead, 30f));
        // A dead soldier leaves listCampA at once, and the price shown drops back to 100.
        Assert.DoesNotContain(soldier.gameObject, gm.listCampA);
        Assert.Equal("100", summon.txtGold.text);
        // The object stays active for a while after death and is only switched off after about a
        // second.
        Engine.Run(1f);
        Assert.False(soldier.gameObject.activeSelf);
    }

    /// <summary>
    /// Camp B is left a few hits. The soldiers that set out from x 1 come with their skill ready,
    /// which the hunters (62001) cast on the camp.
    /// </summary>
    [Theory]
    [InlineData(61001, 12f)]
    [InlineData(61003, 1f)]
    [InlineData(62001, 12f)]
    [InlineData(62001, 1f)]
    public void Soldiers_bring_camp_B_down_on_a_clear_field_without_an_exception(int id, float x)
    {
        GameManager gm = Battle();
        // The hero is switched off so that only the soldiers can bring the camp down.
        Object.FindObjectOfType<PlayerController>().gameObject.SetActive(false);
        // ToArray takes a copy first, because killing an enemy can remove it from listCampB while
        // the loop is still going.
        foreach (GameObject enemy in gm.listCampB.Where(g => g != gm._campB).ToArray())
        {
            enemy.GetComponent<IHealth>().ApplyDamage(100000);
        }
        // With 50 hp camp B falls within a few hits, as the summary above says.
        GameStatic.CurrentHpCampB = 50;
        for (int i = 0; i < 3; i++)
        {
            // Three soldiers are stacked at y 0, -0.5 and -1 so they do not spawn on the same
            // point.
            gm.PoolSpawnSoldier(Resources.Load<GameObject>("npc/soldier/" + id), new Vector3(x, -0.5f * i, -1f), Quaternion.identity, null);
        }
        var log = new StringWriter();
        TextWriter console = System.Console.Out;
        // Console output is captured so that an exception logged during the fight can be detected.
        // The finally block restores the old writer even if the wait fails.
        System.Console.SetOut(log);
        try
        {
            // IsWinOrLose reaching 1 is the end state this test expects once camp B has fallen.
            Assert.True(Engine.RunUntil(() => GameStatic.IsWinOrLose == 1, 25f));
        }
        finally
        {
            System.Console.SetOut(console);
        }
        // Any logged text containing "Exception" fails the test, even if the battle itself was
        // won.
        Assert.DoesNotContain("Exception", log.ToString());
    }

    /// <summary>
    /// The first wave is gone, tower B and camp B are left a few hits; the soldier walks from camp A
    /// long enough to come with its skill ready.
    /// </summary>
    [Theory]
    [InlineData(61003)]
    [InlineData(62001)]
    [InlineData(62004)]
    public void A_soldier_summoned_from_its_button_brings_tower_B_down_then_hits_camp_B(int id)
    {
        GameManager gm = Battle();
        Object.FindObjectOfType<PlayerController>().gameObject.SetActive(false);
        // All monsters are killed, so the summoned soldier meets no one before tower B.
        foreach (MonsterController monster in Monsters(gm))
        {
            monster.iHealth.ApplyDamage(100000);
        }
        GameObject towerB = gm.listCampB.Single(g => g.GetComponent<TowerB>() != null);
        // 450 damage leaves tower B only a few hits from falling.
        towerB.GetComponent<IHealth>().ApplyDamage(450);
        GameStatic.CurrentHpCampB = 50;
        BtnSummon summon = BattleScene.UnlockSummon(0).arrBtnSummon[0];
        summon.InitView(0, (EnumID.SoldierID)id);
        Engine.Run(0.1f);
        GameStatic.CurrentGold = 1000;
        summon.OnClickSummon();

        // The tower counts as down once it leaves listCampB.
        Assert.True(Engine.RunUntil(() => !gm.listCampB.Contains(towerB), 40f));
        // Camp B must still be at 50 hp when the tower falls, so the soldier hits the tower first
        // and the camp only after it.
        Assert.Equal(50, GameStatic.CurrentHpCampB);
        Assert.True(Engine.RunUntil(() => GameStatic.CurrentHpCampB < 50, 30f));
    }

    [Fact]
    public void Tapping_the_castle_offers_the_upgrade_that_pays_raises_the_castle_and_opens_the_next_summon()
    {
        // The pref is set before the scene is built, so the castle upgrade has an owned soldier
        // for its next summon.
        GameStatic.getSoldierPref(61001).Unlock = 1;
        GameManager gm = Battle();
        BtnUnlockSummon unlock = BattleScene.UnlockSummon(0);
        UICampA panel = Object.FindObjectOfType<UICampA>();
        // The Vector3 sum turns into a Vector2, which drops z. The offset aims the tap at the
        // castle body.
        Vector2 castle = BattleScene.CampAPosition + new Vector3(-0.3f, -0.45f);
        GameStatic.CurrentGold = 400;
        Tap(castle);
        Assert.True(panel.root.activeSelf);
        // CanPress is true even with 400 gold, yet the click that follows leaves the level at 0.
        // The gold check therefore happens on the click and not in CanPress.
        Assert.True(unlock.CanPress);
        unlock.OnCickUnlockSummon(0);
        Assert.Equal(0, (int)GameStatic.levelCampA);

        GameStatic.CurrentGold = 600;
        unlock.OnCickUnlockSummon(0);
        Assert.Equal(1, (int)GameStatic.levelCampA);
        // The upgrade costs 500: 600 − 500 = 100 gold left.
        Assert.Equal(100, GameStatic.CurrentGold);
        Assert.Equal(1, GameStatic.TrackingCastleUpgrade);
        Assert.Equal(Formula.CalcHpTowerA(1), GameStatic.HpCampA);
        // The upgrade sets the castle's maximum hp to the level-1 formula and fills its current hp
        // to that value.
        Assert.Equal(GameStatic.HpCampA, GameStatic.CurrentHpCampA);
        Assert.True(unlock.arrBtnSummon[0].gameObject.activeSelf);
        // Only slot 0's summon button is open after one upgrade. Slot 1 stays hidden.
        Assert.False(unlock.arrBtnSummon[1].gameObject.activeSelf);
        Engine.Run(0.5f);
        // The panel closes by itself within half a second of the upgrade.
        Assert.False(panel.root.activeSelf);

        // The next level's soldier is not owned yet, then a mission holds the castle back.
        GameStatic.CurrentGold = 2000;
        Tap(castle);
        Assert.True(panel.root.activeSelf);
        // With 2000 gold the upgrade is still refused, because soldier 61002 is not owned.
        Assert.False(unlock.CanPress);
        GameStatic.getSoldierPref(61002).Unlock = 1;
        gm.LockMission(1);
        // The first tap closes the open panel, the pause lets it finish, and the second tap opens
        // it again with the new pref and the mission lock applied.
        Tap(castle);
        Engine.Run(0.5f);
        Tap(castle);
        Assert.False(unlock.CanPress);
        unlock.OnCickUnlockSummon(0);
        // The refused click leaves both the level and the upgrade count as they were.
        Assert.Equal(1, (int)GameStatic.levelCampA);
        Assert.Equal(1, GameStatic.TrackingCastleUpgrade);
    }

    [Fact]
    public void The_hero_enters_walks_where_tapped_fights_shows_his_health_and_his_death_starts_the_countdown()
    {
        GameManager gm = Battle();
        UIManager ui = gm.uiManager;
        Image health = (Image)Scene.Get(ui, "imgFillHealthPlayer");
        PlayerController hero = Units<PlayerController>(gm).Single();
        Assert.Equal(EnumID.PlayerID.ID_90001, hero.selfID);
        // The hero's maximum hp comes from base 620, growth 1.07 and level 1.
        Assert.Equal(Formula.CalcHpHero(620, 1.07f, 1), hero.hp);
        Assert.Equal(1f, health.fillAmount);

        // Tapping a free point at (8, -1) sends the hero walking there.
        Tap(new Vector2(8f, -1f));
        Assert.True(Engine.RunUntil(() => hero.transform.position.x > 7.9f, 15f));
        // Two kills by the hero within 20 s show that he fights the first wave after arriving.
        Assert.True(Engine.RunUntil(() => GameStatic.TrackingEnemiesDestroyedByHero == 2, 20f));
        Assert.True(Engine.RunUntil(() => health.fillAmount < 1f, 10f));
        // The health bar's fill equals CurrentHp divided by hp, compared to 3 decimal places.
        Assert.Equal(hero.CurrentHp / hero.hp, health.fillAmount, 3);

        hero.iHealth.ApplyDamage(100000);
        Assert.True(hero.isDead);
        // After a killing blow the fill is 0 or below, and the reborn price panel appears.
        Assert.True(health.fillAmount <= 0f);
        Assert.True(Shown(ui, "priceReborn"));
        Assert.DoesNotContain(hero.gameObject, gm.listCampA);
        Engine.Run(1f);
        Assert.False(hero.gameObject.activeSelf);
    }

    [Fact]
    public void Hero_90005_s_fireball_hits_a_walking_monster_in_the_frame_it_reaches_it()
    {
        // heroSelected 4 picks hero 90005, as the test name shows.
        GameStatic.heroSelected = 4;
        GameManager gm = Battle();
        PlayerController hero = Units<PlayerController>(gm).Single();
        Fire__90005 fire = null;
        // The fireball is found among the pool's children once the hero casts it, within 40 s at
        // most.
        Assert.True(Engine.RunUntil(() => (fire = PoolManager.instance.GetComponentsInChildren<Fire__90005>().FirstOrDefault()) != null, 40f));
        // The hero's current target is taken as the monster the fireball flies at, and it must
        // still be walking.
        MonsterController monster = (MonsterController)hero.monsterBase;
        Assert.Equal(MonsterController.State.Chasing, monster.currentState);
        float hp = monster.currentHp;

        // Unity's Vector3 == compares within a small tolerance. The wait stops either when the
        // ball sits on the monster or when it has been switched off.
        Assert.True(Engine.RunUntil(() => fire.transform.position == monster.transform.position || !fire.gameObject.activeSelf, 3f));
        // The ball must already be switched off, meaning it hits and disappears in the same frame
        // it reaches the monster rather than resting on it.
        Assert.False(fire.gameObject.activeSelf);
        Assert.True(monster.currentHp < hp);
    }

    [Fact]
    public void Hero_90006_s_chain_strike_jumps_from_the_monster_it_hits_to_the_one_beside_it()
    {
        // heroSelected 5 picks hero 90006.
        GameStatic.heroSelected = 5;
        GameManager gm = Battle();
        PlayerController hero = Units<PlayerController>(gm).Single();
        hero.transform.position = new Vector3(6f, -1f, -1f);
        MonsterController first = Spawn(gm, 13017, new Vector3(8f, -1f, 0f));
        MonsterController next = Spawn(gm, 13017, new Vector3(8.3f, -1f, 0f));
        // Both monsters are stunned so they stay 0.3 apart where they were placed.
        first.iEffect.Stun(5f);
        next.iEffect.Stun(5f);
        hero.target = first.gameObject;
        hero.iAttack.Skill3();
        // Casting skill 3 hides the hero at once, and he comes back within 3 s.
        Assert.False(hero.gameObject.activeSelf);
        Assert.True(Engine.RunUntil(() => hero.gameObject.activeSelf, 3f));
        Assert.True(first.currentHp < first.hp);
        Assert.True(next.currentHp < next.hp);
    }

    /// <summary>
    /// Skills that place what they bring within reach of their caster on the map, cast where no
    /// point in reach is on it: they end, with nothing brought.
    /// </summary>
    [Theory]
    [InlineData(11017)]
    [InlineData(11019)]
    [InlineData(90005)]
    public void A_skill_that_spawns_near_its_caster_ends_where_no_point_near_is_on_the_map(int id)
    {
        // heroSelected 4 makes hero 90005 the caster in the 90005 case and makes no difference to
        // the monster cases.
        GameStatic.heroSelected = 4;
        GameManager gm = Battle();
        Component caster = id == 90005 ? Units<PlayerController>(gm).Single() : Spawn(gm, id, Vector3.zero);
        // y 10 puts the caster where no point within reach is on the map.
        caster.transform.position = new Vector3(0f, 10f, 0f);
        int units = gm.listCampB.Count;
        if (id == 90005)
        {
            caster.GetComponent<IAttack>().Skill4();
        }
        else
        {
            caster.GetComponent<IAttack>().Skill1();
        }
        // The count of camp B objects before and after must match, so the skill brought nothing
        // into camp B.
        Assert.Equal(units, gm.listCampB.Count);
    }

    [Fact]
    public void A_hero_skill_is_cast_from_its_button_then_cools_down_and_a_mission_lock_refuses_it()
    {
        GameManager gm = Battle();
        PlayerController hero = Units<PlayerController>(gm).Single();
        BtnSkill skill = GameObject.Find("BtnSkill2").GetComponent<BtnSkill>();
        Button button = (Button)Scene.Get(skill, "button");
        // With mission 12 locked, the click on skill 2 must have no effect.
        gm.LockMission(12);
        skill.OnClickSkill(2);
        Engine.Run(1f);
        Assert.False(hero.isReflect);

        gm.UnlockMission(12);
        skill.OnClickSkill(2);
        Engine.Run(1f);
        Assert.True(hero.isReflect);
        // After the cast the button turns off for the cooldown.
        Assert.False(button.interactable);
        Engine.Run(5f);
        // The reflect lasts under 6 s from the cast, while the cooldown runs on.
        Assert.False(hero.isReflect);
        Assert.False(button.interactable);
        Engine.Run(13f);
        // The button is back between 6 and 19 s after the cast.
        Assert.True(button.interactable);
    }

    [Fact]
    public void A_skill_tapped_as_an_attack_starts_plays()
    {
        GameManager gm = Battle();
        PlayerController hero = Units<PlayerController>(gm).Single();
        BtnSkill skill = GameObject.Find("BtnSkill2").GetComponent<BtnSkill>();
        Tap(new Vector2(8f, -1f));
        // The wait stops in the frame just before the next attack would start: the hero is
        // attacking, no animation is playing, and the private timeUpdate plus one frame passes
        // atkSpeed.
        Assert.True(Engine.RunUntil(() => hero.currentState == PlayerController.State.Attacking && !hero.isAnimationRunning
            && (float)Scene.Get(hero, "timeUpdate") + Time.deltaTime > hero.atkSpeed, 20f));
        // The skill is clicked at exactly that moment and must still take effect.
        skill.OnClickSkill(2);
        Engine.Run(1f);
        Assert.True(hero.isReflect);
    }

    /// <summary>
    /// Heroes 90003 (10 s) and 90004 (20 s): skill 4 raises his stats for a time, then puts them back.
    /// </summary>
    [Theory]
    [InlineData(2, 10f)]
    [InlineData(3, 20f)]
    public void A_hero_s_timed_boost_ends_with_his_stats_as_before_it(int hero, float time)
    {
        // heroSelected 2 and 3 pick heroes 90003 and 90004, as the summary above says.
        GameStatic.heroSelected = hero;
        GameManager gm = Battle();
        PlayerController p = Units<PlayerController>(gm).Single();
        // Tuples compare each element with Equals, so every stat, floats included, must come back
        // exactly to its value before the boost.
        var stats = (p.atk, p.atkMin, p.atkMax, p.def, p.atkSpeed, p.moveSpeed, p.atkRange);
        GameObject.Find("BtnSkill4").GetComponent<BtnSkill>().OnClickSkill(4);
        Engine.Run(1f);
        Assert.True(p.atk > stats.atk);
        // 1 s plus the boost time has passed, which is past the end of the boost.
        Engine.Run(time);
        Assert.Equal(stats, (p.atk, p.atkMin, p.atkMax, p.def, p.atkSpeed, p.moveSpeed, p.atkRange));
    }

    [Fact]
    public void A_silenced_hero_s_skills_are_blocked_until_the_silence_ends()
    {
        GameManager gm = Battle();
        PlayerController hero = Units<PlayerController>(gm).Single();
        Button button = (Button)Scene.Get(GameObject.Find("BtnSkill1").GetComponent<BtnSkill>(), "button");
        // Silence disables the skill button at once, and it returns shortly after the 2 s run out.
        hero.iEffect.Silent(2f);
        Assert.False(button.interactable);
        Engine.Run(2.1f);
        Assert.True(button.interactable);
    }

    [Fact]
    public void A_dead_hero_revives_for_fifty_diamonds_or_free_when_the_countdown_ends()
    {
        GameManager gm = Battle();
        UIManager ui = gm.uiManager;
        PlayerController hero = Units<PlayerController>(gm).Single();
        Button skill = (Button)Scene.Get(GameObject.Find("BtnSkill1").GetComponent<BtnSkill>(), "button");
        // 49 diamonds is one short of the 50 that a revive costs.
        GameStatic.Diamond = 49;
        // Skill 1 is cast first so its cooldown is running when the hero dies.
        GameObject.Find("BtnSkill1").GetComponent<BtnSkill>().OnClickSkill(1);
        Engine.Run(1f);
        hero.iHealth.ApplyDamage(100000);
        Assert.False(skill.interactable);
        Engine.Run(13f);
        // While the hero is dead, the button stays off even after a cooldown that would have ended
        // by now.
        Assert.False(skill.interactable);
        ui.OnClickRebornPlayer();
        // With too few diamonds the revive is refused and nothing is taken.
        Assert.Equal(49, (int)GameStatic.Diamond);
        Assert.False(hero.gameObject.activeSelf);

        // The free revive comes when the countdown ends, within 31 s.
        Assert.True(Engine.RunUntil(() => hero.gameObject.activeSelf, 31f));
        Assert.Equal(hero.hp, hero.CurrentHp);
        Assert.Contains(hero.gameObject, gm.listCampA);
        Assert.False(Shown(ui, "priceReborn"));
        // After a revive the skill button is usable again at once.
        Assert.True(skill.interactable);
        GameObject.Find("BtnSkill1").GetComponent<BtnSkill>().OnClickSkill(1);
        Engine.Run(1f);
        Assert.False(skill.interactable);

        hero.iHealth.ApplyDamage(100000);
        Engine.Run(1f);
        GameStatic.Diamond = 60;
        ui.OnClickRebornPlayer();
        // A paid revive takes 50 diamonds (60 − 50 = 10) and brings the hero back at once with a
        // full bar.
        Assert.Equal(10, (int)GameStatic.Diamond);
        Assert.True(hero.gameObject.activeSelf);
        Assert.False(hero.isDead);
        Assert.Equal(1f, ((Image)Scene.Get(ui, "imgFillHealthPlayer")).fillAmount);
    }

    [Fact]
    public void The_hero_s_defense_cuts_damage_and_his_healing_stops_at_full_and_shrinks_under_the_mission()
    {
        GameManager gm = Battle();
        PlayerController hero = Units<PlayerController>(gm).Single();
        // The hit is scaled up by (100 + def) / 100 so that defense cuts it back to exactly 110.
        // For example, def 20 gives 132, and 132 × 100 / 120 = 110.
        float hit = 110f * (100 + hero.def) / 100f;
        hero.iHealth.ApplyDamage(hit);
        Assert.Equal(hero.hp - 110f, hero.CurrentHp, 3);
        hero.iHealth.AdditionHealth(500);
        // Healing 500 stops at the maximum hp.
        Assert.Equal(hero.hp, hero.CurrentHp);

        hero.iHealth.ApplyDamage(hit);
        // At 50 percent recovery, a heal of 100 restores only 50, so the hero ends at hp − 110 +
        // 50 = hp − 60.
        gm.PercentRecoverOfHero = 50f;
        hero.iHealth.AdditionHealth(100);
        Assert.Equal(hero.hp - 60f, hero.CurrentHp, 3);
    }

    /// <summary>
    /// 11007 walks to the stunned hero long enough for its first strike to be its special one.
    /// </summary>
    [Fact]
    public void The_poison_monster_s_special_strike_poisons_the_hero_beside_it()
    {
        GameManager gm = Battle();
        PlayerController hero = Units<PlayerController>(gm).Single();
        hero.transform.position = new Vector3(4f, -1f, -1f);
        // The 30 s stun keeps the hero still and out of the fight while the monster walks the 10
        // units to him.
        hero.iEffect.Stun(30f);
        MonsterController monster = Spawn(gm, 11007, new Vector3(14f, -1f, 0f));
        Assert.True(Engine.RunUntil(() => monster.currentState == MonsterController.State.Attacking, 15f));
        // The hero is placed 0.3 units left of the monster so its strike lands on him.
        hero.transform.position = monster.transform.position - new Vector3(0.3f, 0f, 0f);
        Engine.Run(0.5f);
        // A poisoned hero has a value in his private ctPoison field.
        Assert.NotNull(Scene.Get(hero, "ctPoison"));
    }

    [Fact]
    public void A_hypnotized_13004_strikes_a_monster_where_it_stands_without_its_special_dash()
    {
        GameManager gm = Battle();
        MonsterController target = Spawn(gm, 11001, new Vector3(8f, -1f, 0f));
        MonsterController monster = Spawn(gm, 13004, new Vector3(8.6f, -1f, 0f));
        // The stun keeps the target at x 8 while the hypnotized monster attacks it.
        target.iEffect.Stun(20f);
        monster.Hypnotize();
        Assert.True(Engine.RunUntil(() => target.currentHp < 50f, 4f));
        // The attacker started at 8.6 and must still be above 8.5, so it struck without dashing.
        Assert.True(monster.transform.position.x > 8.5f);
    }

    /// <summary>
    /// 13017 dashes at a soldier and holds him; he dies, and it turns to the hero far away.
    /// </summary>
    [Fact]
    public void The_13017_hold_ends_with_the_held_soldier_s_death()
    {
        GameManager gm = Battle();
        PlayerController hero = Units<PlayerController>(gm).Single();
        SoldierController soldier = gm.PoolSpawnSoldier(Resources.Load<GameObject>("npc/soldier/61001"), new Vector3(8f, -1f, -1f),
            Quaternion.identity, null).GetComponent<SoldierController>();
        MonsterController monster = Spawn(gm, 13017, new Vector3(8.6f, -1f, 0f));
        // The soldier is made the monster's target before skill 1 is cast.
        monster.TargetableObject(soldier.gameObject);
        monster.GetComponent<Attack13017>().Skill1();
        Assert.True(Engine.RunUntil(() => soldier.currentHp < soldier.hp, 1.5f));
        soldier.iHealth.ApplyDamage(100000);
        Engine.Run(0.1f);
        // Once the held soldier is dead, the monster is turned to the hero, who is still at his
        // starting point far away.
        monster.TargetableObject(hero.gameObject);
        Engine.Run(3f);
        // The hero must take no damage over 3 s, so the hold ended with the soldier and does not
        // carry over to the hero.
        Assert.Equal(hero.hp, hero.CurrentHp);
    }

    [Fact]
    public void A_castle_support_skill_lands_on_the_next_tap_with_the_power_of_its_level_then_cools_down()
    {
        // Skill 2's level is set to 3 before the scene is built.
        GameStatic.SkillPrefs[2].Level = 3;
        GameManager gm = Battle();
        SoldierController soldier = gm.PoolSpawnSoldier(Resources.Load<GameObject>("npc/soldier/61001"), new Vector3(-2f, -1f, -1f),
            Quaternion.identity, null).GetComponent<SoldierController>();
        int armor = soldier.armor;
        BtnSkillMap mist = GameObject.Find("BtnSkillMap2").GetComponent<BtnSkillMap>();
        Button button = (Button)Scene.Get(mist, "button");
        // With mission 14 locked, the click and the tap must leave the soldier's armor unchanged.
        gm.LockMission(14);
        mist.OnClickSkill(2);
        Tap(soldier.centerPoint);
        Assert.Equal(armor, soldier.armor);

        gm.UnlockMission(14);
        mist.OnClickSkill(2);
        Tap(soldier.centerPoint);
        // The armor gain comes from base 48 at level 3.
        Assert.Equal(armor + Formula.CalcStatSkill(48, 3), soldier.armor);
        Assert.Equal(1, GameStatic.TrackingDailyUsedSkillMap);
        Assert.False(button.interactable);
        Engine.Run(5f);
        // The armor bonus is gone after 5 s, while the button is still cooling down.
        Assert.Equal(armor, soldier.armor);
        Assert.False(button.interactable);
    }

    [Fact]
    public void A_bag_item_bought_for_diamonds_lands_on_the_next_tap_and_the_gold_item_pays_five_hundred()
    {
        GameManager gm = Battle();
        MonsterController monster = Monsters(gm)[0];
        BtnItemBag freeze = GameObject.Find("BtnItemBag2").GetComponent<BtnItemBag>();
        // 59 diamonds is one short of the 60 the freeze item costs (100 − 60 = 40).
        GameStatic.Diamond = 59;
        freeze.OnClickItemBag();
        Assert.Equal(0, GameStatic.ItemBagPrefs[2].Quantity);
        Assert.Equal(59, (int)GameStatic.Diamond);

        GameStatic.Diamond = 100;
        freeze.OnClickItemBag();
        Assert.Equal(40, (int)GameStatic.Diamond);
        Assert.Equal(1, GameStatic.ItemBagPrefs[2].Quantity);
        // The bought item is used on the next tap, on the monster's center point.
        Tap(monster.centerPoint);
        Assert.Equal(0, GameStatic.ItemBagPrefs[2].Quantity);
        Assert.Equal(1, GameStatic.TrackingDailyUsedItemMap);
        // After 1.2 s the monster is caught, and it must not move at all over the next second.
        Engine.Run(1.2f);
        float x = monster.transform.position.x;
        Engine.Run(1f);
        Assert.Equal(x, monster.transform.position.x);

        BtnItemBag gold = gm.uiManager.btnItemBag;
        // The gold item's quantity is set directly instead of being bought.
        GameStatic.ItemBagPrefs[0].Quantity = 1;
        int current = GameStatic.CurrentGold;
        int earned = GameStatic.TrackingGoldEarned;
        gold.OnClickItemBagGold();
        Assert.Equal(current + 500, GameStatic.CurrentGold);
        Assert.Equal(earned + 500, GameStatic.TrackingGoldEarned);
        Assert.Equal(0, GameStatic.ItemBagPrefs[0].Quantity);
        // Using the gold item counts as the day's second map item use.
        Assert.Equal(2, GameStatic.TrackingDailyUsedItemMap);
    }

    [Fact]
    public void The_poison_item_poisons_the_monsters_where_it_lands()
    {
        GameManager gm = Battle();
        MonsterController monster = Monsters(gm)[0];
        BtnItemBag poison = GameObject.Find("BtnItemBag5").GetComponent<BtnItemBag>();
        // The poison item is also given directly, which skips buying it.
        GameStatic.ItemBagPrefs[5].Quantity = 1;
        poison.OnClickItemBag();
        Tap(monster.centerPoint);
        Assert.Equal(0, GameStatic.ItemBagPrefs[5].Quantity);
        Engine.Run(2f);
        // Two seconds after the item lands, the monster has lost hp.
        Assert.True(monster.currentHp < monster.hp);
    }

    [Fact]
    public void A_diamond_heap_pays_its_diamond_once_when_picked_and_comes_back_unpicked()
    {
        // Only the scene is built. The battle is not waited for.
        BattleScene.Build();
        HeapOfDiamond heap = PoolManager.instance.ReuseObject(BattleScene.Effect("heapOfDiamond"), Vector3.zero, Quaternion.identity).GetComponent<HeapOfDiamond>();
        // The heap is worth 1 diamond.
        heap.SetGoldToText(1);
        GameStatic.Diamond = 5;
        heap.OnClickPick();
        // The second pick must add nothing, so 5 + 1 = 6.
        heap.OnClickPick();
        Assert.Equal(6, (int)GameStatic.Diamond);
        Engine.Run(1f);
        Assert.False(heap.gameObject.activeSelf);

        // Reusing the prefab hands back the same switched-off object from the pool.
        Assert.Same(heap.gameObject, PoolManager.instance.ReuseObject(BattleScene.Effect("heapOfDiamond"), Vector3.zero, Quaternion.identity));
        // The reused heap must come back unpicked, with its shadow shown and its diamond at local
        // y 0.
        Assert.True(((Transform)Scene.Get(heap, "shadow")).gameObject.activeSelf);
        Assert.Equal(0f, ((Transform)Scene.Get(heap, "diamond")).localPosition.y);
    }
}

/*
 * Runs the battle scene end to end. Each test builds the scene with BattleScene.Build, advances
 * simulated time with Engine.Run or Engine.RunUntil, and then checks GameManager, UIManager and
 * the static GameStatic counters. Private helpers read UI members by name, pick the
 * MonsterController instances out of camp B's list, and knock out towers or camps with
 * overwhelming damage. Most tests first wait for idxWave to reach 1, because monsters, gold income
 * and the gold bar only appear once the opening wave starts. Pool reuse is checked again and
 * again: a prefab spawned after a death must return the same instance with its state reset.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BattleTests : GameTest
{
    /// <summary>
    /// Treats the named UI member as visible when its GameObject is active. The member may be a
    /// GameObject itself or any Component on one. Only activeSelf is read, so an inactive parent
    /// does not make the member count as hidden.
    /// </summary>
    private static bool Shown(UIManager ui, string field)
    {
        object part = Scene.Get(ui, field);
        // The Component cast throws when the member is neither kind, so the test fails instead of
        // getting false.
        return (part as GameObject ?? ((Component)part).gameObject).activeSelf;
    }

    private static MonsterController[] Monsters(GameManager gm)
    {
        // Camp B's list also holds other objects, such as towers, so only entries that carry a
        // MonsterController are kept. The order follows listCampB, and the tests index into it.
        return gm.listCampB.Select(g => g.GetComponent<MonsterController>()).Where(m => m != null).ToArray();
    }

    /// <summary>
    /// Tower A would shoot the monsters before they reach camp A.
    /// </summary>
    private static void DestroyTowerA(GameManager gm)
    {
        // First throws when camp A has no TowerA. The 100000 damage used here and throughout the
        // tests is enough to kill outright.
        gm.listCampA.First(g => g.GetComponent<TowerA>() != null).GetComponent<IHealth>().ApplyDamage(100000);
    }

    /// <summary>
    /// All that a reward card can grant, counted together.
    /// </summary>
    private static int Owned()
    {
        // Diamond is cast to int before it is summed. The total only serves for before-and-after
        // comparisons, so adding different currencies into one number is enough to detect that a
        // card paid something.
        return (int)GameStatic.Diamond + GameStatic.Potion + GameStatic.HeroPrefs.Sum(h => h.Soul)
            + GameStatic.SoldierPrefs.Sum(s => s.Soul) + GameStatic.SeedPrefs.Sum(s => s.seed) + GameStatic.ItemBagPrefs.Sum(i => i.Quantity);
    }

    private static void FallCamp(GameObject camp)
    {
        // Tests call this twice in a row to prove that a camp or tower is counted and destroyed
        // only once.
        camp.GetComponent<IHealth>().ApplyDamage(100000);
    }

    #region Set-up and start
    [Fact]
    public void Setup_sets_the_camps_opens_the_doors_and_starts_the_twenty_second_wave_cycle()
    {
        GameManager gm = BattleScene.Build();
        UIManager ui = gm.uiManager;
        GameObject doors = gm.SceneTranstion;
        // Half a second lets setup finish while the first wave has not yet started.
        Engine.Run(0.5f);
        Assert.Equal("map_1", gm.levelItemBase.mapID);
        Assert.NotNull(gm.mapObject);
        Assert.Same(gm.mapObject.polyNav2D.GetComponent<PolyNav2D>(), gm.polyNav2D);
        Assert.Equal("Stage 1", ((Text)Scene.Get(ui, "txtStage")).text);
        Assert.Equal(Formula.CalcHpTowerA(0), GameStatic.CurrentHpCampA);
        Assert.Equal(Formula.CalcHpTowerB(0), GameStatic.CurrentHpCampB);
        // Gold is the ceiling that CurrentGold climbs toward, which the gold test below relies on.
        // The gold bar stays hidden until the first wave.
        Assert.Equal(3000, GameStatic.Gold);
        Assert.False(Shown(ui, "uiGold"));
        Assert.Empty(Monsters(gm));

        // RunUntil stops as soon as the opening wave fires, so the timings below are measured from
        // that moment.
        Assert.True(Engine.RunUntil(() => gm.idxWave == 1, 5f));
        // The check uses == rather than Assert.Null so that it passes once the door object has
        // been destroyed, since UnityEngine objects compare equal to null after destruction.
        Assert.True(doors == null);
        Assert.True(Shown(ui, "uiGold"));
        // The first wave spawns exactly two ID_11001 monsters, and the wave label reads one of
        // three.
        Assert.Equal(new[] { EnumID.MonsterID.ID_11001, EnumID.MonsterID.ID_11001 }, Monsters(gm).Select(m => m.selfID));
        Assert.Equal("1/3", ((Text)Scene.Get(ui, "waveText")).text);

        // 19.5 seconds after the first wave the index still reads 1, and one more second gives 2.
        // This pins the cycle at twenty seconds, within half a second either way.
        Engine.Run(19.5f);
        Assert.Equal(1, gm.idxWave);
        Engine.Run(1f);
        Assert.Equal(2, gm.idxWave);
        Assert.Equal(2, Monsters(gm).Count(m => m.selfID == EnumID.MonsterID.ID_11002));
    }

    [Fact]
    public void Mission_modes_start_only_when_the_briefing_is_closed()
    {
        // These statics are read during Build, so they must be set before it. Stage index 9 with
        // mode 2 opens the mission briefing.
        GameStatic.IsWinOrLose = 1;
        GameStatic.curStageNum = 9;
        GameStatic.curStageMode = 2;
        GameManager gm = BattleScene.Build();
        UIManager ui = gm.uiManager;
        // Four seconds is long enough for the opening wave of a normal stage, yet here the wave
        // index must stay 0 while the briefing is up.
        Engine.Run(4f);
        Assert.True(Shown(ui, "dialogMission"));
        Assert.Equal(0, gm.idxWave);
        Assert.False(Shown(ui, "uiGold"));
        // GetMissionType maps stage index 9 to the type named Mission10.
        Assert.Equal("Mission10", gm.GetMissionType(9).GetType().Name);

        // Closing the briefing is what starts the battle: within a tenth of a second the first
        // wave and the gold bar appear.
        BattleScene.Dialog<Dialog_Mission>(ui, "dialogMission").OnClickStartGame();
        Engine.Run(0.1f);
        Assert.False(Shown(ui, "dialogMission"));
        Assert.Equal(1, gm.idxWave);
        Assert.True(Shown(ui, "uiGold"));
    }

    [Fact]
    public void The_first_battle_after_the_map_tutorial_shows_tutorial_two_and_freezes_time_until_closed()
    {
        // Marking tutorial 1 as done makes this battle the first one after it, and that battle
        // opens tutorial 2.
        GameStatic.Tutorials[1] = 1;
        GameManager gm = BattleScene.Build();
        UIManager ui = gm.uiManager;
        Assert.True(Engine.RunUntil(() => Shown(ui, "dialogTutorial"), 5f));
        Engine.Run(1f);
        // While the dialog is up, timeScale is 0. Tutorial 2 is recorded both in GameStatic and in
        // PlayerPrefs under the encrypted key, so it will not show again.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, GameStatic.Tutorials[2]);
        Assert.Equal(1, PlayerPrefsX.GetIntArray(Xxtea.Encrypt("Tutorials"))[2]);

        // Closing the dialog restores normal time. After 1.5 seconds the dialog is hidden and the
        // first wave has started.
        BattleScene.Dialog<Dialog_Tutorial>(ui, "dialogTutorial").OnClickClose();
        Engine.Run(1.5f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown(ui, "dialogTutorial"));
        Assert.Equal(1, gm.idxWave);
    }

    [Fact]
    public void Gold_grows_each_second_up_to_the_cap()
    {
        GameManager gm = BattleScene.Build();
        Assert.True(Engine.RunUntil(() => gm.idxWave == 1, 5f));
        // The sample is taken half a second after the wave starts. Three further seconds must add
        // exactly three grants of goldPerSecond.
        Engine.Run(0.5f);
        int gold = GameStatic.CurrentGold;
        Engine.Run(3f);
        Assert.Equal(gold + 3 * gm.goldPerSecond, GameStatic.CurrentGold);

        // Starting four below the cap, the next grants must end exactly at Gold rather than go
        // past it.
        GameStatic.CurrentGold = GameStatic.Gold - 4;
        Engine.Run(2f);
        Assert.Equal(GameStatic.Gold, GameStatic.CurrentGold);
    }
    #endregion

    #region Waves and bosses
    [Fact]
    public void Monsters_walk_to_camp_A_strike_it_and_pay_their_reward_when_killed()
    {
        GameManager gm = BattleScene.Build();
        Assert.True(Engine.RunUntil(() => gm.idxWave == 1, 5f));
        // With Tower A gone and the player disabled, nothing can kill the monsters on the way, so
        // they reach camp A. The first strike has a 40-second budget.
        DestroyTowerA(gm);
        Object.FindObjectOfType<PlayerController>().gameObject.SetActive(false);
        Assert.True(Engine.RunUntil(() => GameStatic.CurrentHpCampA < GameStatic.HpCampA, 40f));
        // A monster currently in the Attacking state is taken as the one that struck.
        MonsterController monster = Monsters(gm).First(m => m.currentState == MonsterController.State.Attacking);

        int gold = GameStatic.CurrentGold;
        // The reward, the kill counter and the removal from listCampB all happen inside the
        // ApplyDamage call. Only the deactivation back into the pool waits, hence the one-second
        // run.
        monster.iHealth.ApplyDamage(100000);
        Assert.Equal(gold + monster.killReward, GameStatic.CurrentGold);
        Assert.Equal(1, GameStatic.TrackingEnemiesDestroyed);
        Assert.DoesNotContain(monster.gameObject, gm.listCampB);
        Engine.Run(1f);
        Assert.False(monster.gameObject.activeSelf);

        // Spawning the same prefab again hands back this pooled instance, alive and at full
        // health.
        gm.PoolSpawnMonster(Resources.Load<GameObject>("npc/monster/11001"), BattleScene.CampBPosition, Quaternion.identity);
        Assert.Contains(monster.gameObject, gm.listCampB);
        Assert.False(monster.isDead);
        Assert.Equal(monster.hp, monster.currentHp);
    }

    [Fact]
    public void Killed_monsters_leave_heaps_that_pay_once_when_picked_and_come_back_unpicked()
    {
        GameManager gm = BattleScene.Build();
        Assert.True(Engine.RunUntil(() => gm.idxWave == 1, 5f));
        // Each call adds three monsters, so four calls plus the two from the opening wave give 14.
        for (int i = 0; i < 4; i++)
        {
            gm.BossSpawnThreeMonster(new Vector3(12f, -1f, 0f));
        }
        Assert.Equal(14, Monsters(gm).Length);
        // Every spawned monster must be one of these four kinds.
        Assert.All(Monsters(gm), m => Assert.Contains(m.selfID, new[] { EnumID.MonsterID.ID_11001, EnumID.MonsterID.ID_11002, EnumID.MonsterID.ID_11003, EnumID.MonsterID.ID_11007 }));
        foreach (MonsterController monster in Monsters(gm))
        {
            monster.iHealth.ApplyDamage(100000);
        }
        HeapOfGold[] heaps = PoolManager.instance.GetComponentsInChildren<HeapOfGold>();
        Assert.NotEmpty(heaps);
        int gold = GameStatic.CurrentGold;
        int earned = GameStatic.TrackingGoldEarned;
        // Picking the same heap twice pays only once. The gain lies between 10 and 30 and matches
        // the earned-gold tracker exactly.
        heaps[0].OnClickPick();
        heaps[0].OnClickPick();
        Assert.InRange(GameStatic.CurrentGold - gold, 10, 30);
        Assert.Equal(GameStatic.CurrentGold - gold, GameStatic.TrackingGoldEarned - earned);
        Engine.Run(1f);
        Assert.False(heaps[0].gameObject.activeSelf);

        // Reusing the heap effect must return the same object, looking unpicked: its shadow shown
        // again and its gold back at local y 0.
        Assert.Same(heaps[0].gameObject, PoolManager.instance.ReuseObject(BattleScene.Effect("heapOfGold"), Vector3.zero, Quaternion.identity));
        Assert.True(((Transform)Scene.Get(heaps[0], "shadow")).gameObject.activeSelf);
        Assert.Equal(0f, ((Transform)Scene.Get(heaps[0], "gold")).localPosition.y);
    }

    [Fact]
    public void A_locked_kill_reward_mission_pays_no_gold()
    {
        GameManager gm = BattleScene.Build();
        Assert.True(Engine.RunUntil(() => gm.idxWave == 1, 5f));
        // While mission 13 is locked, a kill adds no gold. After unlocking, a kill pays again.
        gm.LockMission(13);
        int gold = GameStatic.CurrentGold;
        Monsters(gm)[0].iHealth.ApplyDamage(100000);
        Assert.Equal(gold, GameStatic.CurrentGold);
        gm.UnlockMission(13);
        // Index 0 is now the second monster, because the first was removed from listCampB when it
        // died.
        Monsters(gm)[0].iHealth.ApplyDamage(100000);
        Assert.True(GameStatic.CurrentGold > gold);
    }

    [Fact]
    public void A_hypnotized_monster_drops_a_dead_target_and_dying_under_hypnosis_stays_dead_and_comes_back_on_its_side()
    {
        GameManager gm = BattleScene.Build();
        Assert.True(Engine.RunUntil(() => gm.idxWave == 1, 5f));
        MonsterController monster = Monsters(gm)[0];
        MonsterController other = Monsters(gm)[1];
        // After one second, the hypnotized monster has taken the other opening monster as its
        // target.
        monster.Hypnotize();
        Engine.Run(1f);
        Assert.Same(other, monster.monsterBase);
        // When that target dies, the reference is cleared to null rather than left pointing at a
        // dead object.
        other.iHealth.ApplyDamage(100000);
        Assert.Null(monster.monsterBase);

        // After 8.5 seconds the monster is hypnotized again and killed in that state. It must
        // still leave listCampB like any other kill.
        Engine.Run(8.5f);
        monster.Hypnotize();
        monster.iHealth.ApplyDamage(100000);
        Engine.Run(1f);
        Assert.DoesNotContain(monster.gameObject, gm.listCampB);
        // Both opening monsters are now pooled, so two spawns are made to be sure this instance
        // comes back whichever one the pool hands out first.
        gm.PoolSpawnMonster(Resources.Load<GameObject>("npc/monster/11001"), BattleScene.CampBPosition, Quaternion.identity);
        gm.PoolSpawnMonster(Resources.Load<GameObject>("npc/monster/11001"), BattleScene.CampBPosition, Quaternion.identity);
        Assert.Contains(monster.gameObject, gm.listCampB);
        // On its return it is on the monster side again: it sits on Monster_Layer and its mask
        // targets soldiers and the player.
        Assert.Equal(LayerMask.NameToLayer("Monster_Layer"), monster.gameObject.layer);
        Assert.Equal(1 << LayerMask.NameToLayer("Soldier_Layer") | 1 << LayerMask.NameToLayer("Player_Layer"), monster.targetLayerMask.value);
    }

    [Fact]
    public void A_dead_monster_s_effects_end_with_it_and_leave_the_pooled_effects_that_others_wear()
    {
        GameManager gm = BattleScene.Build();
        Assert.True(Engine.RunUntil(() => gm.idxWave == 1, 5f));
        MonsterController monster = Monsters(gm)[0];
        MonsterController other = Monsters(gm)[1];
        // Slow, stun, freeze and a defense boost are stacked on the first monster while the second
        // wears its own slow and stun. Then the first monster dies.
        monster.Slow();
        Engine.Run(3.5f);
        monster.Stun(0.5f);
        monster.Freeze();
        monster.IncreaseDef(20f, 10f);
        other.Slow();
        monster.iHealth.ApplyDamage(100000);
        other.Stun(5f);
        Engine.Run(1f);
        // The second monster's two pooled effect objects, its slow and its stun, survive the first
        // monster's death.
        Assert.Equal(2, other.GetComponentsInChildren<PoolObject>().Length);

        gm.PoolSpawnMonster(Resources.Load<GameObject>("npc/monster/11001"), BattleScene.CampBPosition, Quaternion.identity);
        Assert.True(monster.gameObject.activeSelf);
        // The returned instance carries no leftover effect objects.
        Assert.Empty(monster.GetComponentsInChildren<PoolObject>());
        // Freeze, then slow, then stun plus slow. After each effect runs out, the speed must come
        // back to moveSpeed, not to a value saved while another effect held it.
        monster.Freeze();
        Engine.Run(1.1f);
        Assert.Equal(0f, monster.navAgent.maxSpeed);
        Engine.Run(0.5f);
        monster.Slow();
        Engine.Run(3.5f);
        Assert.Equal(monster.moveSpeed, monster.navAgent.maxSpeed);
        monster.Stun(0.5f);
        monster.Slow();
        Engine.Run(3.5f);
        Assert.Equal(monster.moveSpeed, monster.navAgent.maxSpeed);
        // A death must not take away another monster's freeze effect.
        other.Freeze();
        monster.iHealth.ApplyDamage(100000);
        Assert.Single(other.GetComponentsInChildren<FreezeEffect>());
    }

    [Fact]
    public void A_bomber_low_on_health_closes_in_to_a_quarter_unit_before_it_strikes()
    {
        GameManager gm = BattleScene.Build();
        Engine.Run(0.1f);
        gm.PoolSpawnMonster(Resources.Load<GameObject>("npc/monster/12012"), new Vector3(15f, -1f, 0f), Quaternion.identity);
        MonsterController bomber = Monsters(gm).Single(m => m.selfID == EnumID.MonsterID.ID_12012);
        float speed = bomber.moveSpeed;
        // The damage is scaled up by (100 + armor) / 100 so that, after armor, exactly 70% of hp
        // is lost. For hp 100 and armor 25 that is 87.5 points, landing as 70. The extra point
        // then leaves health just under 30%.
        bomber.iHealth.ApplyDamage(bomber.hp * 0.7f * (100 + bomber.armor) / 100f);
        bomber.iHealth.ApplyDamage(1f);
        Engine.Run(0.1f);
        // At low health, the bomber's attack range shrinks to 0.25 and its speed doubles within a
        // tenth of a second.
        Assert.Equal(0.25f, bomber.atkRange);
        Assert.Equal(speed * 2f, bomber.moveSpeed);
    }

    [Fact]
    public void The_boss_guards_its_post_until_the_last_wave_shows_on_the_minimap_and_its_death_is_counted()
    {
        // Stage index 4 puts the ID_12018 boss in camp B from the start.
        GameStatic.curStageNum = 4;
        GameManager gm = BattleScene.Build();
        Assert.True(Engine.RunUntil(() => gm.idxWave == 1, 5f));
        BossController boss = gm.listCampB.Select(g => g.GetComponent<BossController>()).Single(b => b != null);
        Assert.Equal(EnumID.MonsterID.ID_12018, boss.selfID);
        float post = boss.transform.position.x;
        Transform minimap = gm.minimapController.transform;
        // The minimap shows one active icon per monster, plus one more for the boss.
        Assert.Equal(Monsters(gm).Length + 1, minimap.Cast<Transform>().Count(t => t.gameObject.activeSelf));

        // Up to wave 3 the boss stays within 1.5 units of where it started. Ten seconds after that
        // wave it has moved more than 5 units toward lower x.
        Assert.True(Engine.RunUntil(() => gm.idxWave == 3, 45f));
        Assert.InRange(boss.transform.position.x, post - 1.5f, post + 1.5f);
        Engine.Run(10f);
        Assert.True(boss.transform.position.x < post - 5f);

        // The kill is counted once in TrackingBossDestroyed.
        boss.iHealth.ApplyDamage(100000);
        Assert.Equal(1, GameStatic.TrackingBossDestroyed);
    }

    [Fact]
    public void A_boss_leaves_a_freeze_at_its_own_speed_counts_a_63002_kill_and_comes_back_from_the_pool_unchanged()
    {
        GameStatic.curStageNum = 4;
        GameManager gm = BattleScene.Build();
        Assert.True(Engine.RunUntil(() => gm.idxWave == 1, 5f));
        BossController boss = gm.listCampB.Select(g => g.GetComponent<BossController>()).Single(b => b != null);
        // Slowing a frozen boss must not extend the freeze. 4.1 seconds after Freeze the effect is
        // gone, and by 5.1 seconds the slow that began at 1.5 has run out and speed is back at
        // moveSpeed.
        boss.Freeze();
        Engine.Run(1.5f);
        boss.Slow();
        Engine.Run(2.6f);
        Assert.Empty(boss.GetComponentsInChildren<FreezeEffect>());
        Engine.Run(1f);
        Assert.Equal(boss.moveSpeed, boss.navAgent.maxSpeed);

        boss.Freeze();
        boss.Hypnotize();
        // The first argument, 63002, credits the kill to soldiers, even though the boss is frozen
        // and hypnotized.
        boss.iHealth.ApplyDamage(63002, 100000);
        Assert.Equal(1, GameStatic.TrackingEnemiesDestroyedBySoldier);
        Engine.Run(1.5f);
        // Back from the pool, the same boss has its layer and target mask reset and can still be
        // frozen to a speed of 0.
        gm.PoolSpawnMonster(Resources.Load<GameObject>("npc/monster/12018"), BattleScene.CampBPosition, Quaternion.identity);
        Assert.True(boss.gameObject.activeSelf);
        Assert.Equal(LayerMask.NameToLayer("Monster_Layer"), boss.gameObject.layer);
        Assert.Equal(1 << LayerMask.NameToLayer("Soldier_Layer") | 1 << LayerMask.NameToLayer("Player_Layer"), boss.targetLayerMask.value);
        boss.Freeze();
        Engine.Run(1.1f);
        Assert.Equal(0f, boss.navAgent.maxSpeed);
    }

    [Fact]
    public void A_spider_egg_hatches_ten_spiders_unless_it_is_killed()
    {
        GameManager gm = BattleScene.Build();
        Engine.Run(0.1f);
        GameObject egg = Resources.Load<GameObject>("npc/monster/egg");
        gm.PoolSpawnMonster(egg, new Vector3(15f, -1f, 0f), Quaternion.identity);
        gm.PoolSpawnMonster(egg, new Vector3(14f, -1f, 0f), Quaternion.identity);
        SpiderEgg[] eggs = gm.listCampB.Select(g => g.GetComponent<SpiderEgg>()).Where(e => e != null).ToArray();
        // Armor 25 scales each 10-point hit by 100 / 125, giving 8. So the two hits, one with
        // source 61001, leave the egg 16 below hp, checked to three decimals.
        eggs[1].armor = 25;
        eggs[1].ApplyDamage(10f);
        eggs[1].ApplyDamage(61001, 10f);
        Assert.Equal(eggs[1].hp - 16f, eggs[1].currentHp, 3);
        eggs[1].ApplyDamage(100000);

        // Only the surviving egg hatches. After 7 seconds exactly ten ID_11015 spiders exist, all
        // close to the eggs' x of 14 to 15, and both eggs are inactive.
        Engine.Run(7f);
        Assert.Equal(10, Monsters(gm).Count(m => m.selfID == EnumID.MonsterID.ID_11015));
        Assert.All(Monsters(gm), m => Assert.InRange(m.transform.position.x, 13f, 17f));
        Assert.False(eggs[0].gameObject.activeSelf);
        Assert.False(eggs[1].gameObject.activeSelf);

        // Firing the death trigger again, even from somewhere else, must not hatch a second brood.
        eggs[0].transform.position = new Vector3(0f, 10f, 0f);
        eggs[0].EventDeadTrigger();
        Assert.Equal(10, Monsters(gm).Count(m => m.selfID == EnumID.MonsterID.ID_11015));
    }

    [Fact]
    public void A_reused_arrow_keeps_neither_the_flight_nor_the_explosion_of_its_last_shot()
    {
        GameManager gm = BattleScene.Build();
        Engine.Run(0.1f);
        GameObject prefab = Resources.Load<GameObject>("npc/bullet/arrow");
        MonsterBullet arrow = PoolManager.instance.ReuseObject(prefab, new Vector3(0f, 6f, 0f), Quaternion.identity).GetComponent<MonsterBullet>();
        // This is a curve shot with an empty landing callback. After 1.5 seconds the arrow is back
        // in the pool, and the next reuse returns it.
        arrow.CurveLaunch(new Vector2(0f, 6f), new Vector2(1f, 6f), 2.5f, 5f, pos => { });
        Engine.Run(1.5f);
        Assert.Same(arrow, PoolManager.instance.ReuseObject(prefab, new Vector3(0f, 6f, 0f), Quaternion.identity).GetComponent<MonsterBullet>());
        // A linear shot follows, and then another reuse next to camp A.
        arrow.LinearLaunch(new Vector3(0f, 6f, 6f), new Vector3(30f, 6f, 6f), 2f);
        Engine.Run(1.5f);

        Vector3 from = BattleScene.CampAPosition + new Vector3(1f, 0f, 0f);
        Assert.Same(arrow, PoolManager.instance.ReuseObject(prefab, from, Quaternion.identity).GetComponent<MonsterBullet>());
        // Two tenths of a second after reuse the arrow has not moved, so neither earlier flight
        // carries on.
        Engine.Run(0.2f);
        Assert.Equal(from.x, arrow.transform.position.x);
        arrow.damage = 10;
        // This CurveLaunch passes no callback. Its hit lowers camp A's health and must not leave
        // an explosive object in the pool.
        arrow.CurveLaunch(from, BattleScene.CampAPosition, 2.5f, 5f);
        Engine.Run(0.7f);
        Assert.True(GameStatic.CurrentHpCampA < GameStatic.HpCampA);
        Assert.DoesNotContain(PoolManager.instance.transform.Cast<Transform>(), t => t.name == "explosive(Clone)");
        // Reused once more, the arrow is still active half a second later, so no deactivation left
        // over from the previous shot fires late.
        Assert.Same(arrow, PoolManager.instance.ReuseObject(prefab, from, Quaternion.identity).GetComponent<MonsterBullet>());
        Engine.Run(0.5f);
        Assert.True(arrow.gameObject.activeSelf);
    }
    #endregion

    #region Towers and camps
    [Fact]
    public void Tower_A_shoots_monsters_and_towers_fall_once_or_spawn()
    {
        GameManager gm = BattleScene.Build();
        // The TowerB3 placed here spawns ID_11003 monsters. Within 40 seconds, tower A must kill
        // two monsters before camp A takes any damage and before wave 3.
        TowerB3 spawner = BattleScene.Tower<TowerB3>(new Vector3(18f, 0.5f, 0f));
        Assert.True(Engine.RunUntil(() => GameStatic.TrackingEnemiesDestroyedByTower == 2, 40f));
        Assert.Equal(GameStatic.CurrentHpCampA, GameStatic.HpCampA);
        Assert.True(gm.idxWave < 3);
        Assert.True(Monsters(gm).Count(m => m.selfID == EnumID.MonsterID.ID_11003) >= 2);

        GameObject towerB = gm.listCampB.First(g => g.GetComponent<TowerB>() != null);
        TowerA towerA = gm.listCampA.First(g => g.GetComponent<TowerA>() != null).GetComponent<TowerA>();
        int killed = 0;
        towerA.OnKilled += () => killed++;
        // Each tower is hit twice. The three camp B towers are counted once each, and tower A
        // raises OnKilled exactly once. Tower B leaves listCampB at once and is destroyed a second
        // later.
        GameObject[] towers = { towerB, BattleScene.Tower<TowerB2>(new Vector3(18f, -1.5f, 0f)).gameObject, spawner.gameObject, towerA.gameObject };
        Engine.Run(0.1f);
        foreach (GameObject tower in towers)
        {
            FallCamp(tower);
            FallCamp(tower);
        }
        Assert.DoesNotContain(towerB, gm.listCampB);
        Assert.Equal((3, 1), (GameStatic.TrackingTowerDestroyed, killed));
        Engine.Run(1f);
        Assert.True(towerB == null);
    }
    #endregion

    #region Win and loss
    [Fact]
    public void Camp_B_falling_wins_stars_the_stage_unlocks_the_next_and_saves()
    {
        GameManager gm = BattleScene.Build();
        UIManager ui = gm.uiManager;
        Assert.True(Engine.RunUntil(() => gm.idxWave == 1, 5f));
        // Two hits count as one tower kill. IsWinOrLose stays -1 right afterwards and turns 1 when
        // the win dialog appears.
        FallCamp(gm._campB);
        FallCamp(gm._campB);
        Assert.Equal(1, GameStatic.TrackingTowerDestroyed);
        Assert.Equal(-1, GameStatic.IsWinOrLose);
        Assert.True(Engine.RunUntil(() => Shown(ui, "dialogGameWined"), 2f));
        Assert.Equal(1, GameStatic.IsWinOrLose);
        // The win kills every remaining monster.
        Assert.All(Monsters(gm), m => Assert.True(m.isDead));

        // Camp A falling after the win changes nothing: the result stays 1 and no defeat dialog
        // shows.
        FallCamp(gm._campA);
        Engine.Run(2f);
        Assert.Equal(1, GameStatic.IsWinOrLose);
        Assert.False(Shown(ui, "dialogGameEnded"));
        // The win gives stage 0 level 1, unlocks stage 1, adds one star to the total and to the
        // tracker, and increments coutAds. Stage index 0 offers no reward cards.
        Assert.Equal(1, GameStatic.StagePrefs[0].level);
        Assert.Equal(1, GameStatic.StagePrefs[1].unlock);
        Assert.Equal(1, GameStatic.Star);
        Assert.Equal(1, GameStatic.TrackingStarEarned);
        Assert.Equal(1, GameStatic.TrackingWined);
        Assert.Equal(1, GameStatic.coutAds);
        Dialog_GameWin win = BattleScene.Dialog<Dialog_GameWin>(ui, "dialogGameWined");
        Assert.True(((Button)Scene.Get(win, "btnBack")).interactable);
        Assert.False(Shown(ui, "dialogReward"));

        win.OnClickBackMap();
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "map", 5f));
        // NewProcess followed by a fresh DataManager reloads the save, proving that the win was
        // written before the scene was left.
        NewProcess();
        FirstScene.Make<DataManager>();
        Assert.Equal(1, GameStatic.StagePrefs[1].unlock);
        Assert.Equal(1, GameStatic.Star);
    }

    /// <summary>
    /// Stage index 45 is a fifth stage won for the first time: all four cards are one hero's souls.
    /// </summary>
    [Theory]
    [InlineData(9)]
    [InlineData(45)]
    public void A_win_from_stage_index_nine_offers_reward_cards_each_time_the_dialog_opens(int stage)
    {
        GameStatic.curStageNum = stage;
        GameManager gm = BattleScene.Build();
        UIManager ui = gm.uiManager;
        Assert.True(Engine.RunUntil(() => gm.idxWave == 1, 5f));
        FallCamp(gm._campB);
        Assert.True(Engine.RunUntil(() => Shown(ui, "dialogReward"), 4f));
        Dialog_Reward reward = BattleScene.Dialog<Dialog_Reward>(ui, "dialogReward");

        // Opening one card must add to Owned and lock the other cards.
        int before = Owned();
        reward.OnClickCardOpen(0);
        Assert.True(Owned() > before);
        Assert.False(((Button)Scene.Get(reward, "btnCard2")).interactable);

        Engine.Run(1f);
        // With the diamonds the player starts with, Claim All does nothing and its button stays.
        // With 250 diamonds, it takes 200 and opens the remaining cards.
        reward.OnClickClaimAll();
        Assert.True(((GameObject)Scene.Get(reward, "btnClaimAll")).activeSelf);
        GameStatic.Diamond = 250;
        before = Owned();
        reward.OnClickClaimAll();
        Assert.False(((GameObject)Scene.Get(reward, "btnClaimAll")).activeSelf);
        Engine.Run(1f);
        GameObject[] counts = (GameObject[])Scene.Get(reward, "_txtObjs");
        Assert.All(counts, c => Assert.True(c.activeSelf));
        // Each count label has its first character dropped before parsing. Skip(1) leaves out the
        // first card, which was counted earlier, so the three remaining counts plus the 200 spent
        // account for the change in Owned.
        Assert.Equal(before - 200 + counts.Skip(1).Sum(c => int.Parse(c.GetComponent<Text>().text.Substring(1))), Owned());

        reward.OnClickExit();
        Assert.True(Engine.RunUntil(() => !reward.gameObject.activeSelf, 2f));
        // Reopening the dialog destroys the old count objects and makes the cards openable again.
        // A second round then works with exactly 200 diamonds.
        ui.ShowDialogReward();
        Engine.Run(0.1f);
        Assert.All(counts, c => Assert.True(c == null));
        Assert.True(((Button)Scene.Get(reward, "btnCard4")).interactable);
        reward.OnClickCardOpen(3);
        Engine.Run(1f);
        GameStatic.Diamond = 200;
        reward.OnClickClaimAll();
        Engine.Run(1f);
        Assert.All((GameObject[])Scene.Get(reward, "_txtObjs"), c => Assert.True(c.activeSelf));
    }

    [Fact]
    public void Camp_A_falling_loses_counts_the_loss_and_returns_to_the_map()
    {
        GameManager gm = BattleScene.Build();
        UIManager ui = gm.uiManager;
        Assert.True(Engine.RunUntil(() => gm.idxWave == 1, 5f));
        // Losing 60% of camp A's health flashes a warning that hides again within 0.6 seconds, and
        // the result stays -1.
        gm._campA.GetComponent<IHealth>().ApplyDamage(GameStatic.HpCampA * 0.6f);
        Assert.True(Shown(ui, "guiWarning"));
        Engine.Run(0.6f);
        Assert.False(Shown(ui, "guiWarning"));
        Assert.Equal(-1, GameStatic.IsWinOrLose);
        FallCamp(gm._campA);
        // The loss is recorded at once as 0. The defeat dialog shows, the loss is counted, and
        // stage 1 stays locked.
        Assert.Equal(0, GameStatic.IsWinOrLose);
        Engine.Run(0.1f);
        Assert.True(Shown(ui, "dialogGameEnded"));
        Assert.False(Shown(ui, "dialogGameWined"));
        Assert.Equal(1, GameStatic.TrackingLosed);
        Assert.Equal(0, GameStatic.StagePrefs[1].unlock);

        int wave = gm.idxWave;
        // Twenty-five seconds is longer than the twenty-second wave cycle, yet no new wave starts
        // after the loss.
        Engine.Run(25f);
        Assert.Equal(wave, gm.idxWave);
        BattleScene.Dialog<Dialog_GameOver>(ui, "dialogGameEnded").OnClickBackMap();
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "map", 5f));
    }
    #endregion

    #region Camera and pause
    [Fact]
    public void Dragging_pans_the_camera_within_the_map_the_minimap_follows_and_reset_returns()
    {
        GameManager gm = BattleScene.Build();
        Assert.True(Engine.RunUntil(() => gm.idxWave == 1, 5f));
        Transform cam = Camera.main.transform;
        CameraManager manager = cam.GetComponent<CameraManager>();
        // The test notes commView's x and the x of the first monster's minimap icon, which starts
        // between 2.5 and 4.
        float frame = manager.commView.position.x;
        var icons = (System.Collections.Generic.Dictionary<GameObject, GameObject>)Scene.Get(gm.minimapController, "icons");
        Engine.Run(0.1f);
        Transform icon = icons[Monsters(gm)[0].gameObject].transform;
        float mark = icon.position.x;
        Assert.InRange(mark, 2.5f, 4f);

        // Pressing at x 1500 and moving to 500 drags 1000 pixels. The expected x is 1000/1920 of a
        // view width of 2 × 5 × 1920/1080 ≈ 17.78, which is about 9.26.
        Input.mousePosition = new Vector3(1500f, 500f, 0f);
        Input.SetMouseButton(0, true);
        Engine.Run(0.1f);
        Input.mousePosition = new Vector3(500f, 500f, 0f);
        Engine.Run(0.1f);
        Assert.Equal(1000f / 1920f * 2f * 5f * 1920f / 1080f, cam.position.x, 2);
        Assert.True(manager.commView.position.x > frame);
        Assert.True(manager.hasDrag);
        // Dragging far past the edge clamps x at 32 minus that same width, about 14.22.
        Input.mousePosition = new Vector3(-5000f, 500f, 0f);
        Engine.Run(0.1f);
        Assert.Equal(32f - 2f * 5f * 1920f / 1080f, cam.position.x, 2);
        Input.SetMouseButton(0, false);
        Engine.Run(0.1f);

        // ResetCamera brings x back to 0 within a second. Meanwhile the icon has moved more than
        // 0.2 lower in x, following its monster.
        manager.ResetCamera();
        Engine.Run(1f);
        Assert.Equal(0f, cam.position.x, 2);
        Assert.True(icon.position.x < mark - 0.2f);
    }

    [Fact]
    public void Pause_freezes_time_resumes_it_toggles_sound_and_restarts_the_stage()
    {
        GameManager gm = BattleScene.Build();
        UIManager ui = gm.uiManager;
        Assert.True(Engine.RunUntil(() => gm.idxWave == 1, 5f));
        Dialog_Pause pause = BattleScene.Dialog<Dialog_Pause>(ui, "dialogPause");
        // Pausing sets timeScale to 0, and a monster's x stays unchanged over one more second.
        ui.OnClickPause();
        Engine.Run(1f);
        Assert.Equal(0f, Time.timeScale);
        float x = Monsters(gm)[0].transform.position.x;
        Engine.Run(1f);
        Assert.Equal(x, Monsters(gm)[0].transform.position.x);

        // Sound toggles off and the mute icon shows. Resume then restores time and hides the
        // dialog.
        pause.OnClickSound();
        Assert.False(SoundManager.IsSound);
        Assert.True(((GameObject)Scene.Get(pause, "mute_sound")).activeSelf);
        pause.OnClickResume();
        Engine.Run(1.5f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown(ui, "dialogPause"));

        ui.OnClickPause();
        Engine.Run(1f);
        // Restart reloads the game scene with time running again.
        pause.OnClickRestart();
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "game", 5f));
        Assert.Equal(1f, Time.timeScale);
    }
    #endregion
}

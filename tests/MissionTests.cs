/*
 * Plays battle scenes with mission modes, and the battle tutorial, through the test engine.
 * Briefing puts the chosen stage and mode into GameStatic, builds the battle, marks the mode as
 * opened and waits for the briefing dialog; Start then begins the first wave. Rows, Text and
 * Result read the briefing, in-battle and end rows through their private fields, and Fall kills
 * any target with overwhelming damage. WinAndShowResult ends a battle by felling camp B and
 * returns the end rows, which the same mission dialog shows after the end screen.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MissionTests : GameTest
{
    /// <summary>
    /// Reports whether a private GameObject field of the battle UI is active itself.
    /// </summary>
    private static bool Shown(UIManager ui, string field)
    {
        return ((GameObject)Scene.Get(ui, field)).activeSelf;
    }

    /// <summary>
    /// A stage of a mission mode that the player has opened (StagePrefs level = mode - 1), up to the
    /// briefing.
    /// </summary>
    private static Dialog_Mission Briefing(int stage, int mode, out GameManager gm)
    {
        // Stage and mode go into GameStatic before the scene is built, so its startup reads them.
        GameStatic.curStageNum = stage;
        GameStatic.curStageMode = mode;
        gm = BattleScene.Build();
        GameStatic.StagePrefs[stage].unlock = 1;
        GameStatic.StagePrefs[stage].level = mode - 1;
        Dialog_Mission dialog = BattleScene.Dialog<Dialog_Mission>(gm.uiManager, "dialogMission");
        Assert.True(Engine.RunUntil(() => dialog.gameObject.activeSelf, 5f));
        return dialog;
    }

    private static void Start(GameManager gm, Dialog_Mission dialog)
    {
        dialog.OnClickStartGame();
        // A first wave index of 1 marks the battle as begun, and the briefing has closed by then.
        Assert.True(Engine.RunUntil(() => gm.idxWave == 1, 1f));
    }

    /// <summary>
    /// GetComponentsInChildren searches the whole subtree and includes the parent's own component,
    /// so nested rows count too.
    /// </summary>
    private static T[] Rows<T>(Component parent) where T : Component
    {
        return parent.GetComponentsInChildren<T>();
    }

    private static Transform Parent(Dialog_Mission dialog)
    {
        return (Transform)Scene.Get(dialog, "parent");
    }

    private static string Text(Component row, string field)
    {
        return ((Text)Scene.Get(row, field)).text;
    }

    /// <summary>
    /// The row's result icon: completed, failed, or none shown.
    /// </summary>
    private static bool? Result(Component row)
    {
        Image icon = (Image)Scene.Get(row, "iconComplete");
        Sprite completed = (Sprite)Scene.Get(row, "completedSprite");
        // A hidden icon, or one showing any other sprite, means no result yet; only the two known
        // sprites give true or false.
        if (!icon.gameObject.activeSelf || icon.sprite != completed && icon.sprite != (Sprite)Scene.Get(row, "failedSprite"))
        {
            return null;
        }
        return icon.sprite == completed;
    }

    private static void Fall(GameObject target)
    {
        // The damage is far beyond any health used here, so one hit always fells the target.
        target.GetComponent<IHealth>().ApplyDamage(10000000);
    }

    /// <summary>
    /// Camp B falls; the mission result follows the end dialog 2 s later.
    /// </summary>
    private static MissionTypeEnd[] WinAndShowResult(GameManager gm, Dialog_Mission dialog)
    {
        Fall(gm._campB);
        // IsWinOrLose leaves -1 once the battle is decided, and the mission dialog must then come
        // back within 3 s.
        Assert.True(Engine.RunUntil(() => GameStatic.IsWinOrLose != -1, 2f));
        Assert.True(Engine.RunUntil(() => dialog.gameObject.activeSelf, 3f));
        return Rows<MissionTypeEnd>(Parent(dialog));
    }

    #region Briefing, battle and result
    [Fact]
    public void Mode_two_briefs_the_stage_mission_follows_it_and_a_failed_package_turns_the_win_into_a_loss()
    {
        Dialog_Mission dialog = Briefing(15, 2, out GameManager gm);
        UIManager ui = gm.uiManager;
        // Stage numbers map to mission classes one ahead: stage 9 uses Mission10 and stage 61 uses
        // Mission62.
        for (int stage = 9; stage <= 61; stage++)
        {
            Assert.Equal("Mission" + (stage + 1), gm.GetMissionType(stage).GetType().Name);
        }
        MissionTypeBegin begin = Rows<MissionTypeBegin>(Parent(dialog)).Single();
        Assert.Equal("Kill 25 enemies in 90 seconds", Text(begin, "longText"));
        Assert.Equal(0, gm.idxWave);
        // The stage mission has exactly one in-battle row under bodyMissions.
        MissionTypeBody body = Rows<MissionTypeBody>(gm.bodyMissions).Single();

        Start(gm, dialog);
        Assert.False(dialog.gameObject.activeSelf);
        Engine.Run(0.1f);
        // The briefing rows are cleared once the battle begins.
        Assert.Equal(0, Parent(dialog).childCount);
        Engine.Run(1f);
        // Two camp B monsters are felled so the counter reads 2 of 25. ToList copies the targets
        // first, so felling them does not change the sequence being walked.
        foreach (GameObject monster in gm.listCampB.Where(g => g.GetComponent<MonsterController>() != null).Take(2).ToList())
        {
            Fall(monster);
        }
        Engine.Run(0.1f);
        Assert.StartsWith("2/25\r\n\r\n", Text(body, "txtBody"));
        Assert.Null(Result(body));

        // Camp B falls while the kill count is far short, so the failed mission turns the win into
        // a loss. IsWinOrLose is 0, the end screen shows rather than the win screen, and the level
        // and stars stay unchanged.
        MissionTypeEnd end = WinAndShowResult(gm, dialog).Single();
        Assert.Equal(0, GameStatic.IsWinOrLose);
        Assert.True(Shown(ui, "dialogGameEnded"));
        Assert.False(Shown(ui, "dialogGameWined"));
        Assert.False(Result(end));
        Assert.Equal(1, GameStatic.StagePrefs[15].level);
        Assert.Equal(0, GameStatic.Star);

        // After a loss the start button only closes the result, and no reward dialog follows.
        dialog.OnClickStartGame();
        Engine.Run(0.5f);
        Assert.False(dialog.gameObject.activeSelf);
        Assert.False(Shown(ui, "dialogReward"));
    }

    [Fact]
    public void Mode_three_counts_towers_in_time_reads_the_win_and_a_completed_package_keeps_it_with_the_reward()
    {
        // With only 61001 unlocked, camp A's UI may show; unlocking 61002 and raising levelCampA
        // to 1 makes CanShowUICampA false. levelCampA is then reset so the battle starts as
        // before.
        GameStatic.getSoldierPref(61001).Unlock = 1;
        Dialog_Mission dialog = Briefing(23, 3, out GameManager gm);
        UIManager ui = gm.uiManager;
        Assert.Equal(new[] { "Only used Swordsman", "Destroy 2 enemy tower in 135 seconds", "Destroy enemy castle in 280 seconds" },
            Rows<MissionTypeBegin>(Parent(dialog)).Select(r => Text(r, "longText")));
        Assert.False(gm.GetMissionStatus(3));
        Assert.True(ui.CanShowUICampA());
        GameStatic.getSoldierPref(61002).Unlock = 1;
        GameStatic.levelCampA = 1;
        Assert.False(ui.CanShowUICampA());
        GameStatic.levelCampA = 0;

        // A second enemy tower at x 18 lets the two-tower mission be met.
        TowerB2 tower2 = BattleScene.Tower<TowerB2>(new Vector3(18f, 0.5f, 0f));
        Start(gm, dialog);
        MissionTypeBody[] bodies = Rows<MissionTypeBody>(gm.bodyMissions);
        // The briefing lists three missions but only two in-battle rows appear, so one mission has
        // no running row.
        Assert.Equal(2, bodies.Length);
        Fall(gm.listCampB.First(g => g.GetComponent<TowerB>() != null));
        Engine.Run(0.1f);
        // After the first tower falls the counter reads 1/2. The second tower completes that
        // mission while the castle mission is still open.
        Assert.Equal("1/2", Text(bodies[0], "txtBody"));
        Fall(tower2.gameObject);
        Engine.Run(0.1f);
        Assert.True(Result(bodies[0]));
        Assert.Null(Result(bodies[1]));

        MissionTypeEnd[] ends = WinAndShowResult(gm, dialog);
        Assert.Equal(1, GameStatic.IsWinOrLose);
        Assert.True(Shown(ui, "dialogGameWined"));
        Assert.False(Shown(ui, "dialogGameEnded"));
        // With all three missions met the win stands: level 3 is saved and stage 24 unlocked, and
        // the reward dialog waits for the start button.
        Assert.Equal(new bool?[] { true, true, true }, ends.Select(Result));
        Assert.True(Result(bodies[1]));
        Assert.Equal(3, GameStatic.StagePrefs[23].level);
        Assert.Equal(1, GameStatic.StagePrefs[24].unlock);
        Assert.False(Shown(ui, "dialogReward"));

        dialog.OnClickStartGame();
        Engine.Run(0.1f);
        Assert.True(Shown(ui, "dialogReward"));
    }
    #endregion

    #region Mission rules
    [Fact]
    public void A_timed_lock_holds_until_its_countdown_ends_and_the_gold_cap_is_cut_at_the_briefing()
    {
        Dialog_Mission dialog = Briefing(13, 3, out GameManager gm);
        // The gold cap is already cut to 1800 at the briefing, before any battle frame runs.
        Assert.Equal(1800, GameStatic.Gold);
        Start(gm, dialog);
        MissionTypeBody timer = Rows<MissionTypeBody>(gm.bodyMissions)[0];
        // After 10 s the counter shows 20 s, so the lock lasts 30 s in all. The 20.5 s that follow
        // pass its end, and the lock is met.
        Engine.Run(10f);
        Assert.False(gm.GetMissionStatus(1));
        Assert.Equal("20s", Text(timer, "txtBody"));
        Engine.Run(20.5f);
        Assert.True(gm.GetMissionStatus(1));
        Assert.Equal("0s", Text(timer, "txtBody"));
        Assert.True(Result(timer));
        // Current gold must never exceed the cut cap.
        Assert.True(GameStatic.Gold >= GameStatic.CurrentGold);

        Assert.All(WinAndShowResult(gm, dialog), e => Assert.True(Result(e)));
        Assert.Equal(1, GameStatic.IsWinOrLose);
    }

    [Fact]
    public void A_win_after_mission_nine_s_time_limit_does_not_meet_it()
    {
        Dialog_Mission dialog = Briefing(23, 3, out GameManager gm);
        Start(gm, dialog);
        // Both HP values are raised so camp A survives the 281 s, and after that time no side has
        // won yet.
        GameStatic.HpCampA = GameStatic.CurrentHpCampA = 1e7f;
        Engine.Run(281f);
        Assert.Equal(-1, GameStatic.IsWinOrLose);
        // The third end row is the castle-in-time mission; it fails because the win came after the
        // 280 s limit.
        Assert.False(Result(WinAndShowResult(gm, dialog)[2]));
    }

    [Fact]
    public void A_hit_on_tower_A_or_on_a_weakened_castle_loses_while_missions_two_and_five_hold()
    {
        Dialog_Mission dialog = Briefing(9, 3, out GameManager gm);
        Start(gm, dialog);
        Assert.False(gm.GetMissionStatus(2));
        // Even 1 damage to tower A ends the battle as a loss at once, before any frame runs.
        gm.listCampA.First(g => g.GetComponent<TowerA>() != null).GetComponent<IHealth>().ApplyDamage(1);
        Assert.Equal(0, GameStatic.IsWinOrLose);
        Engine.Run(0.1f);
        Assert.True(Shown(gm.uiManager, "dialogGameEnded"));

        NewProcess();
        dialog = Briefing(14, 3, out gm);
        Start(gm, dialog);
        // Taking 5% and then 10% more of the castle's HP keeps the battle running, though mission
        // 5 reports false after the second hit. The next hit of 1 then loses the battle.
        gm._campA.GetComponent<IHealth>().ApplyDamage(GameStatic.HpCampA * 0.05f);
        Engine.Run(0.1f);
        Assert.Equal(-1, GameStatic.IsWinOrLose);
        gm._campA.GetComponent<IHealth>().ApplyDamage(GameStatic.HpCampA * 0.1f);
        Engine.Run(0.1f);
        Assert.False(gm.GetMissionStatus(5));
        Assert.Equal(-1, GameStatic.IsWinOrLose);
        gm._campA.GetComponent<IHealth>().ApplyDamage(1);
        Assert.Equal(0, GameStatic.IsWinOrLose);

        NewProcess();
        // A fresh stage 14 battle, won with the castle untouched, meets the fourth end row.
        dialog = Briefing(14, 3, out gm);
        Start(gm, dialog);
        Assert.True(Result(WinAndShowResult(gm, dialog)[3]));
    }

    [Fact]
    public void Handicap_missions_stop_gold_over_time_and_the_castle_upgrade_and_still_count_as_met()
    {
        Dialog_Mission dialog = Briefing(25, 3, out GameManager gm);
        UICampA camp = Object.FindObjectOfType<UICampA>();
        Start(gm, dialog);
        // Gold stays the same over 3 s, so income over time is off in stage 25.
        int gold = GameStatic.CurrentGold;
        Engine.Run(3f);
        Assert.Equal(gold, GameStatic.CurrentGold);
        // Even with 600 gold, the castle upgrade stays unavailable and its hotkey hidden.
        GameStatic.CurrentGold = 600;
        Assert.False(gm.uiManager.CanShowUICampA());
        Assert.False(camp.hotkeyCampA.activeSelf);

        NewProcess();
        dialog = Briefing(53, 3, out gm);
        Start(gm, dialog);
        gold = GameStatic.CurrentGold;
        // In stage 53 a felled monster pays no gold, yet the win still counts.
        Fall(gm.listCampB.First(g => g.GetComponent<MonsterController>() != null));
        Assert.Equal(gold, GameStatic.CurrentGold);
        WinAndShowResult(gm, dialog);
        Assert.Equal(1, GameStatic.IsWinOrLose);
        Assert.True(Shown(gm.uiManager, "dialogGameWined"));
    }

    [Fact]
    public void Mission_sixteen_triples_the_summon_cost_of_the_listed_soldier_levels()
    {
        GameStatic.getSoldierPref(61001).Unlock = 1;
        Dialog_Mission dialog = Briefing(31, 2, out GameManager gm);
        Assert.Equal("Increase 3 times cost when call soldier level 1 and 2", Text(Rows<MissionTypeBegin>(Parent(dialog)).Single(), "longText"));
        Start(gm, dialog);
        // Opening the camp hotkey and unlocking the first summon slot brings up its button, whose
        // shown price of 300 is the tripled cost.
        BtnUnlockSummon unlock = BattleScene.UnlockSummon(0);
        GameStatic.CurrentGold = 500;
        Object.FindObjectOfType<UICampA>().btnUIHotkey.onClick.Invoke();
        Engine.Run(0.2f);
        unlock.OnCickUnlockSummon(0);
        BtnSummon summon = unlock.arrBtnSummon[0];
        Engine.Run(0.1f);
        Assert.Equal("300", summon.txtGold.text);
        // 299 is one short, so the summon is refused and the gold kept. With exactly 300, all the
        // gold is spent and one soldier joins camp A.
        GameStatic.CurrentGold = 299;
        summon.OnClickSummon();
        Assert.Equal(299, GameStatic.CurrentGold);
        GameStatic.CurrentGold = 300;
        summon.OnClickSummon();
        Assert.Equal(0, GameStatic.CurrentGold);
        Assert.Single(gm.listCampA, g => g.GetComponent<SoldierController>() != null);
    }
    #endregion

    #region Battle tutorial
    private static UITutorial Overlay()
    {
        return Object.FindObjectOfType<UITutorial>();
    }

    /// <summary>
    /// Taps the overlay of the step, which runs the step's action; the step is saved as done.
    /// </summary>
    private static void Tap(int step)
    {
        UITutorial overlay = Overlay();
        Assert.Equal(step, ((BaseTutorial)Scene.Get(overlay, "_tutorial")).Index);
        // Every step except the dialog step runs at normal speed, so the time scale must be 1
        // before tapping.
        Assert.Equal(1f, Time.timeScale);
        overlay.OnClickFocus();
        Engine.Run(0.1f);
        Assert.Equal(1, PlayerPrefsX.GetIntArray(Xxtea.Encrypt("Tutorials"))[step]);
    }

    /// <summary>
    /// A new battle in stage 1 after the map's tutorial steps up to <paramref name="mapStep"/>; the
    /// battle's own steps come from the save.
    /// </summary>
    private static GameManager Battle(int mapStep, params int[] saved)
    {
        // Each battle starts from a relaunch, so the asserted steps prove the earlier ones were
        // saved.
        NewProcess();
        GameManager gm = BattleScene.Build();
        Assert.All(saved, i => Assert.Equal(1, GameStatic.Tutorials[i]));
        // Map steps 0 through mapStep are marked done after Build; for example, mapStep 8 marks
        // nine steps.
        for (int i = 0; i <= mapStep; i++)
        {
            GameStatic.Tutorials[i] = 1;
        }
        Assert.True(Engine.RunUntil(() => gm.idxWave == 1, 5f));
        return gm;
    }

    [Fact]
    public void The_battle_tutorial_steps_show_once_in_order_only_step_two_pauses_and_each_is_saved()
    {
        GameStatic.getSoldierPref(61001).Unlock = 1;
        // Steps 0 and 1 are marked done, so the first battle starts with the dialog step.
        GameStatic.Tutorials[0] = GameStatic.Tutorials[1] = 1;
        GameManager gm = BattleScene.Build();
        UIManager ui = gm.uiManager;
        Assert.True(Engine.RunUntil(() => Shown(ui, "dialogTutorial"), 5f));
        Engine.Run(1f);
        // The dialog step pauses the game: the time scale is 0 and the monster does not move for a
        // whole second.
        Assert.Equal(0f, Time.timeScale);
        Transform monster = gm.listCampB.First(g => g.GetComponent<MonsterController>() != null).transform;
        float x = monster.position.x;
        Engine.Run(1f);
        Assert.Equal(x, monster.position.x);
        BattleScene.Dialog<Dialog_Tutorial>(ui, "dialogTutorial").OnClickClose();
        Engine.Run(1.5f);
        Assert.Equal(1f, Time.timeScale);
        // Closing the dialog restores time, and the monster walks toward lower x.
        Assert.True(monster.position.x < x);
        Assert.Null(Overlay());
        Fall(gm._campB);
        // Felling camp B brings up the overlay of the step that leads back to the map.
        Assert.True(Engine.RunUntil(() => Overlay() != null, 3f));
        Tap((int)TutorialId.CLICK_BACK_HOME_MAP);
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "map", 5f));

        // Steps 2 and 3 from the first battle must have been saved, and the dialog tutorial then
        // stays hidden.
        gm = Battle(8, 2, 3);
        ui = gm.uiManager;
        Assert.False(Shown(ui, "dialogTutorial"));
        UICampA camp = Object.FindObjectOfType<UICampA>();
        BtnSummon summon = BattleScene.UnlockSummon(0).arrBtnSummon[0];
        Assert.Null(Overlay());
        GameStatic.CurrentGold = 500;
        // The hotkey step appears only once gold reaches 500.
        Assert.True(Engine.RunUntil(() => Overlay() != null, 1f));
        Assert.True(camp.hotkeyCampA.activeSelf);
        Tap(9);
        Assert.True(camp.root.activeSelf);
        Assert.True(Engine.RunUntil(() => Overlay() != null, 1f));
        Tap((int)TutorialId.UnlockCloseSummonFirstTime);
        // The unlock step raises the camp level to 1 and shows the first summon button. No overlay
        // follows until gold reaches that summon's cost.
        Assert.Equal(1, (int)GameStatic.levelCampA);
        Assert.True(summon.gameObject.activeSelf);
        Assert.Null(Overlay());
        GameStatic.CurrentGold = summon.cost;
        Assert.True(Engine.RunUntil(() => Overlay() != null, 1f));
        Tap(11);
        Assert.Single(gm.listCampA, g => g.GetComponent<SoldierController>() != null);

        // A battle after map step 20 shows step 21 within 5 s and, after the win, the
        // tower-defense return step.
        gm = Battle(20, 9, 10, 11);
        Assert.Null(Overlay());
        Assert.True(Engine.RunUntil(() => Overlay() != null, 5f));
        Tap(21);
        Fall(gm._campB);
        Assert.True(Engine.RunUntil(() => Overlay() != null, 3f));
        Tap((int)TutorialId.CLICK_BACK_HOME_MAP_TOWER_DEFENSE);
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "map", 5f));

        gm = Battle(32, 21, 22);
        ui = gm.uiManager;
        Tap(33);
        Assert.True(ui.btnBag.listObject.activeSelf);
        Assert.True(Engine.RunUntil(() => Overlay() != null, 1f));
        int gold = GameStatic.CurrentGold;
        Tap(34);
        // Step 34 grants 500 gold, and the bag list closes half a second later.
        Assert.Equal(gold + 500, GameStatic.CurrentGold);
        Engine.Run(0.5f);
        Assert.False(ui.btnBag.listObject.activeSelf);
    }
    #endregion
}

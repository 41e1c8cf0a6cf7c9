/*
 * Drives the map scene's hero, soldier, castle-skill and rune dialogs through their click handlers
 * and checks the results against GameStatic and the dialogs' private labels. Each test calls Map
 * first, which stores the scene widget that the Open helpers use to open a dialog and wait out its
 * opening. Balances, souls, stars and unlock flags are written straight into GameStatic before
 * each click, so the order of setup and clicks decides which rule a click meets. Toast reads and
 * removes the current message, so each refused click can be checked on its own.
 */
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The map's heroes, soldiers, skills and runes screens, their data read from Resources/data as the scene
/// holds it.
/// </summary>
public class HeroScreenTests : GameTest
{
    /// <summary>
    /// Set by Map and read by every Open helper, so a test that skips Map fails on a null widget.
    /// </summary>
    private SceneWidget widget;

    private void Map()
    {
        widget = MapScene.Build();
        // Runs 0.1 s of scene time before any dialog is opened or any field is read.
        Engine.Run(0.1f);
    }

    private static string Text(Component d, string field)
    {
        object text = Scene.Get(d, field);
        // The field may hold a legacy Text or a TextMeshPro label; any other type makes the cast
        // throw, which fails the test.
        return text is Text t ? t.text : ((TMP_Text)text).text;
    }

    /// <summary>
    /// The message of the toast on screen, which is then taken away; null when none shows.
    /// </summary>
    private static string Toast()
    {
        Toast toast = Object.FindObjectOfType<Toast>();
        if (toast == null)
        {
            return null;
        }
        string message = ((Text)Scene.Get(toast, "txtMessage")).text;
        // Unity defers Destroy to the end of the frame, so the zero-length run is what removes the
        // toast; a later call then finds the next toast or returns null.
        Object.Destroy(toast.gameObject);
        Engine.Run(0f);
        return message;
    }

    private Dialog_Heroes OpenHeroes()
    {
        widget.OnClickHeroes();
        // 1.2 s of scene time lets the dialog finish opening before its labels are read.
        Engine.Run(1.2f);
        return MapScene.Dialog<Dialog_Heroes>(widget, "Dialog_Heroes");
    }

    [Fact]
    public void Heroes_buy_select_and_level_with_souls_then_diamonds_and_the_save_keeps_it()
    {
        Map();
        // 4400 diamonds cover hero 1's price of 4250 and leave the 150 that is asserted after the
        // purchase.
        GameStatic.Diamond = 4400;
        Dialog_Heroes d = OpenHeroes();
        Assert.Equal("Level 1", Text(d, "txtLevel"));
        Assert.Equal("620", Text(d, "txtHp"));
        Assert.Equal("38 - 46", Text(d, "txtAtk"));
        Assert.Equal("Strikes the ground for 84 damage and stuns enemies for 2s.", Text(d, "txtDescSkill"));

        // Head 1 is still locked, so the button shows the diamond price in place of UPGRADE.
        d.OnClickHead(1);
        Assert.Equal("(diamond)4250", Text(d, "txtBtnUpgrade"));
        d.OnClickSkill(2);
        Assert.Equal("<color=orange>Piercing Shot</color> <color=lime>(Level unlock 10)</color>", Text(d, "txtNameSkill"));
        Assert.Equal("A piercing shot for 125 damage.", Text(d, "txtDescSkill"));

        // On a locked hero the first click buys it and turns the button into SELECT. The second
        // click selects the hero, which also swaps the map header sprite, and only then does the
        // button read UPGRADE.
        d.OnClickBtnUpgrade();
        Assert.Equal(150, (int)GameStatic.Diamond);
        Assert.Equal(1, GameStatic.HeroPrefs[1].Unlock);
        Assert.Equal("SELECT", Text(d, "txtBtnUpgrade"));
        d.OnClickBtnUpgrade();
        Assert.Equal(1, (int)GameStatic.heroSelected);
        Assert.Same(((Sprite[])Scene.Get(widget, "spriteHeaders"))[1], ((Image)Scene.Get(widget, "imgHeader")).sprite);
        Assert.Equal("UPGRADE", Text(d, "txtBtnUpgrade"));
        Assert.Equal("Use <color=lime>10</color> (diamond) to upgrade", Text(d, "txtDiamond"));

        // With 5 souls the first upgrade reaches level 2 and leaves 3 souls. The next one takes
        // the diamond balance from 150 to 40, and TrackingHeroUpgrade counts both level-ups.
        GameStatic.HeroPrefs[1].Soul = 5;
        d.OnClickBtnUpgrade();
        Assert.Equal(2, GameStatic.HeroPrefs[1].Level);
        Assert.Equal(3, GameStatic.HeroPrefs[1].Soul);
        Assert.Equal(1, GameStatic.HeroPrefs[1].Skill);
        Assert.Equal("460", Text(d, "txtHp"));
        d.OnClickBtnUpgrade();
        Assert.Equal(3, GameStatic.HeroPrefs[1].Level);
        Assert.Equal(40, (int)GameStatic.Diamond);
        Assert.Equal(2, GameStatic.TrackingHeroUpgrade);
        // A third click with only 40 diamonds left is refused with the soul toast, and the level
        // stays at 3.
        d.OnClickBtnUpgrade();
        Assert.Equal("Not enough soul to upgrade.", Toast());
        Assert.Equal(3, GameStatic.HeroPrefs[1].Level);

        d.OnClickExit();
        Engine.Run(1.1f);
        Assert.False(d.gameObject.activeSelf);

        // NewProcess and a fresh DataManager reload the saved data, so these asserts prove that
        // the purchase, the selection, the level and the balance were all written out.
        NewProcess();
        FirstScene.Make<DataManager>();
        Assert.Equal(3, GameStatic.HeroPrefs[1].Level);
        Assert.Equal(1, GameStatic.HeroPrefs[1].Unlock);
        Assert.Equal(1, (int)GameStatic.heroSelected);
        Assert.Equal(40, (int)GameStatic.Diamond);
    }

    [Fact]
    public void Heroes_viking_and_dragon_are_not_for_sale_stars_gate_level_20_skills_open_and_the_fire_mage_levels_its_spirit()
    {
        Map();
        GameStatic.Diamond = 100000;
        Dialog_Heroes d = OpenHeroes();
        // Heads 2 and 6 cannot be bought with diamonds. Even with 100000 available, the clicks
        // leave both unlock flags at 0 and the balance untouched.
        d.OnClickHead(2);
        d.OnClickBtnUpgrade();
        d.OnClickHead(6);
        Assert.Equal("VIP 3 Unlock", Text(d, "txtBtnUpgrade"));
        d.OnClickBtnUpgrade();
        Assert.Equal(0, GameStatic.HeroPrefs[2].Unlock + GameStatic.HeroPrefs[6].Unlock);
        Assert.Equal(100000, (int)GameStatic.Diamond);
        d.OnClickHead(3);
        // 6499 diamonds is too few for hero 3, so the purchase is refused and the hero stays
        // locked.
        GameStatic.Diamond = 6499;
        d.OnClickBtnUpgrade();
        Assert.Equal("Not enough diamond to buy this hero.", Toast());
        Assert.Equal(0, GameStatic.HeroPrefs[3].Unlock);

        // Level 19 with 1000 souls isolates the star gate: 8 stars refuse level 20 and 9 allow it.
        // Reaching 20 also raises the hero's skill count to 4.
        GameStatic.HeroPrefs[0].Level = 19;
        GameStatic.HeroPrefs[0].Soul = 1000;
        d.OnClickHead(0);
        GameStatic.Star = 8;
        d.OnClickBtnUpgrade();
        Assert.Equal("Requirement 9 star to upgrade level 20", Toast());
        Assert.Equal(19, GameStatic.HeroPrefs[0].Level);
        GameStatic.Star = 9;
        d.OnClickBtnUpgrade();
        Assert.Equal(20, GameStatic.HeroPrefs[0].Level);
        Assert.Equal(4, GameStatic.HeroPrefs[0].Skill);

        // Clicking the head again refreshes the labels after the direct write. At level 60 the
        // level label shows Max and any upgrade is refused.
        GameStatic.HeroPrefs[0].Level = 60;
        d.OnClickHead(0);
        Assert.Equal("Max", Text(d, "txtLevel"));
        d.OnClickBtnUpgrade();
        Assert.Equal("Level is maximum.", Toast());

        // Hero 4 gets a fresh save entry and is selected. Upgrading it also takes soldier 61016 to
        // level 2, and skill 3's description then reports the spirit's stats.
        GameStatic.HeroPrefs[4] = new HeroPrefs(EnumID.PlayerID.ID_90005, 1, 4, 1, 1000);
        GameStatic.heroSelected = 4;
        d.OnClickHead(4);
        d.OnClickBtnUpgrade();
        Assert.Equal(2, GameStatic.HeroPrefs[4].Skill);
        Assert.Equal(2, GameStatic.getSoldierPref(61016).Level);
        Assert.Equal("Dashes for 158 damage and calls a fire spirit with 482 HP and 47 attack for 22s.",
            Skill(d, 3));
    }

    /// <summary>
    /// Selects skill idx first, so the description that is read belongs to that skill.
    /// </summary>
    private static string Skill(Dialog_Heroes d, int idx)
    {
        d.OnClickSkill(idx);
        return Text(d, "txtDescSkill");
    }

    private Dialog_Soldiers OpenSoldiers()
    {
        widget.OnClickSoldier();
        Engine.Run(1.2f);
        // The field name is singular, unlike the dialog type.
        return MapScene.Dialog<Dialog_Soldiers>(widget, "Dialog_Soldier");
    }

    private static GuiIconSoldier Icon(Dialog_Soldiers d, int idx)
    {
        return ((GuiIconSoldier[])Scene.Get(d, "guiIconSoldier"))[idx];
    }

    [Fact]
    public void Soldiers_show_the_preview_unlock_in_order_with_stars_and_level_with_souls_then_diamonds()
    {
        // Soldier 61001 is unlocked before Build, so the dialog opens on it and icon 0 shows no
        // lock.
        GameStatic.getSoldierPref(61001).Unlock = 1;
        Map();
        Dialog_Soldiers d = OpenSoldiers();
        Transform preview = (Transform)Scene.Get(d, "preview");
        Assert.Equal("0(Clone)", preview.GetChild(0).gameObject.name);
        Assert.Equal("Swordsman", Text(d, "txtName"));
        Assert.Equal("180", Text(d, "txtHp"));
        Assert.False(Icon(d, 0).uiLock.activeSelf);
        Assert.True(Icon(d, 1).uiLock.activeSelf);
        Assert.Equal("4", Icon(d, 1).txtCost.text);

        // With 10 stars the star check passes, so the refusal for item 2 comes from its place in
        // the order: the Guardian before it must be unlocked first.
        GameStatic.Star = 10;
        d.OnClickItemSoldier(2);
        // Running a zero-length frame lets the old preview's deferred destroy finish, so only item
        // 2's clone is left under the preview.
        Engine.Run(0f);
        Assert.Equal(new[] { "2(Clone)" }, Enumerable.Range(0, preview.childCount).Select(i => preview.GetChild(i).gameObject.name));
        d.OnClickBtnUpgrade();
        Assert.Equal("Must unlock Guardian first", Toast());
        Assert.Equal(0, GameStatic.getSoldierPref(61003).Unlock);
        d.OnClickItemSoldier(1);
        d.OnClickBtnUpgrade();
        Assert.Equal(1, GameStatic.getSoldierPref(61002).Unlock);
        Assert.False(Icon(d, 1).uiLock.activeSelf);
        Assert.Equal("UPGRADE", Text(d, "txtBtnUpgrade"));

        // 13 souls buy exactly one level and leave 0. The tip then asks for 56 diamonds, and
        // paying with 60 leaves 4 (60 - 56).
        GameStatic.getSoldierPref(61002).Soul = 13;
        d.OnClickBtnUpgrade();
        Assert.Equal(2, GameStatic.getSoldierPref(61002).Level);
        Assert.Equal(0, GameStatic.getSoldierPref(61002).Soul);
        Assert.Equal("Level. 2", Text(d, "txtLvl"));
        Assert.Equal("Use <color=lime>56</color> (diamond) to upgrade this soldier", Text(d, "txtTipDiamond"));
        GameStatic.Diamond = 60;
        d.OnClickBtnUpgrade();
        Assert.Equal(3, GameStatic.getSoldierPref(61002).Level);
        Assert.Equal(4, (int)GameStatic.Diamond);
        // With no souls and 4 diamonds, the next upgrade is refused and the level stays at 3.
        d.OnClickBtnUpgrade();
        Assert.Equal("Not enough soul to upgrade.", Toast());
        Assert.Equal(3, GameStatic.getSoldierPref(61002).Level);
        d.OnClickExit();
        Engine.Run(1.1f);
        Assert.False(d.gameObject.activeSelf);
    }

    [Fact]
    public void Soldiers_each_group_opens_at_its_first_stars_gate_level_20_and_the_druid_and_treant_caller_level_their_summons()
    {
        Map();
        Dialog_Soldiers d = OpenSoldiers();
        // Item 5 is refused at 5 stars and unlocked at 6, which shows its group's star threshold.
        GameStatic.Star = 5;
        d.OnClickItemSoldier(5);
        d.OnClickBtnUpgrade();
        Assert.Equal("Not enough star to unlock this soldier", Toast());
        GameStatic.Star = 6;
        d.OnClickBtnUpgrade();
        Assert.Equal(1, GameStatic.getSoldierPref(62001).Unlock);

        // The two upgrades on items 7 and 8 also take soldiers 62007 and 62006 to level 2. Between
        // them they spend 76 diamonds (1000 - 4 × 19).
        GameStatic.getSoldierPref(62003).Unlock = 1;
        GameStatic.getSoldierPref(62003).Soul = 1000;
        GameStatic.getSoldierPref(62004).Unlock = 1;
        GameStatic.Diamond = 1000;
        d.OnClickItemSoldier(7);
        d.OnClickBtnUpgrade();
        d.OnClickItemSoldier(8);
        d.OnClickBtnUpgrade();
        Assert.Equal(2, GameStatic.getSoldierPref(62007).Level);
        Assert.Equal(2, GameStatic.getSoldierPref(62006).Level);
        Assert.Equal(1000 - 4 * 19, (int)GameStatic.Diamond);

        // Stars are still 6 from above, so lifting item 7 from level 19 to 20 is refused for lack
        // of 9 stars.
        GameStatic.getSoldierPref(62003).Level = 19;
        d.OnClickItemSoldier(7);
        d.OnClickBtnUpgrade();
        Assert.Equal("Requires 9 stars to upgrade level 20", Toast());
        Assert.Equal(19, GameStatic.getSoldierPref(62003).Level);
    }

    private Dialog_Skill OpenSkills()
    {
        widget.OnClickSkill();
        Engine.Run(1.2f);
        return MapScene.Dialog<Dialog_Skill>(widget, "Dialog_Skill");
    }

    [Fact]
    public void Castle_skills_unlock_and_level_with_potions_and_at_most_two_stay_selected()
    {
        Map();
        Dialog_Skill d = OpenSkills();
        // 100 potions: the unlock costs 30 and leaves 70, and the cost label then shows 70 / 32.
        // Level 2 costs 32 and leaves 38.
        GameStatic.Potion = 100;
        d.OnClickShowDetail(1);
        // Selecting a skill that is still locked changes nothing.
        d.OnClickSelect(1);
        Assert.Equal(0, GameStatic.SkillPrefs[1].Selected);
        d.OnClickUpgrade();
        Assert.Equal(1, (int)GameStatic.SkillPrefs[1].Unlock);
        Assert.Equal(1, GameStatic.SkillPrefs[1].Level);
        Assert.Equal(70, (int)GameStatic.Potion);
        Assert.Equal("<color=green>70</color><color=green> / 32</color>", Text(d, "txt_cost"));
        d.OnClickUpgrade();
        Assert.Equal(2, GameStatic.SkillPrefs[1].Level);
        Assert.Equal(38, (int)GameStatic.Potion);
        Assert.Equal("skillDialog_txt_NameSkill2  skillDialog_txt_Level: 2", Text(d, "txt_name"));

        GameStatic.Potion = 1000;
        // Skill 1 is already unlocked, so only skills 0 and 2 are unlocked here. All three are
        // then selected in turn, but only two stay selected, one of them the last (2), and the
        // ico_selected marks match the saved flags.
        for (int i = 0; i < 3; i++)
        {
            if (i != 1)
            {
                d.OnClickShowDetail(i);
                d.OnClickUpgrade();
            }
            d.OnClickSelect(i);
        }
        Assert.Equal(2, GameStatic.SkillPrefs.Count(s => s.Selected == 1));
        Assert.Equal(1, GameStatic.SkillPrefs[2].Selected);
        GameObject[] marks = (GameObject[])Scene.Get(d, "ico_selected");
        Assert.Equal(GameStatic.SkillPrefs.Select(s => s.Selected == 1), marks.Select(m => m.activeSelf));

        GameStatic.Potion = 10;
        d.OnClickUpgrade();
        Assert.Equal("Not enough potion of skill to upgrade", Toast());
        GameStatic.Potion = 1000;
        // A direct write to level 24 needs OnClickShowDetail to refresh the view. With 29 stars
        // the step to 25 is refused.
        GameStatic.SkillPrefs[2].Level = 24;
        d.OnClickShowDetail(2);
        GameStatic.Star = 29;
        d.OnClickUpgrade();
        Assert.Equal("Requirement 30 star to upgrade level 25", Toast());
        Assert.Equal(24, GameStatic.SkillPrefs[2].Level);
        d.OnClickExit();
        Engine.Run(1.1f);
        Assert.False(d.gameObject.activeSelf);
    }

    [Fact]
    public void Runes_unlock_and_level_with_their_own_seeds_and_one_stays_selected()
    {
        Map();
        Dialog_Skill d = OpenSkills();
        // Tab 1 shows the runes. 40 seeds pay for the unlock (12, leaving 28) and for level 2 (26,
        // leaving 2); the third click is refused.
        d.OnClickSelectTab(1);
        GameStatic.SeedPrefs[0].seed = 40;
        d.OnClickUpgradeSeed();
        Assert.Equal(1, GameStatic.SeedPrefs[0].unlock);
        Assert.Equal(1, GameStatic.SeedPrefs[0].level);
        Assert.Equal(28, GameStatic.SeedPrefs[0].seed);
        d.OnClickUpgradeSeed();
        Assert.Equal(2, GameStatic.SeedPrefs[0].level);
        Assert.Equal(2, GameStatic.SeedPrefs[0].seed);
        d.OnClickUpgradeSeed();
        Assert.Equal("Not enough seed item to upgrade", Toast());

        // Rune 1 is unlocked with exactly 12 seeds. Selecting 0 and then 1 leaves only 1 selected,
        // and clicking the locked rune 2 changes nothing.
        GameStatic.SeedPrefs[1].seed = 12;
        d.OnClickShowSeedDetail(1);
        d.OnClickUpgradeSeed();
        d.OnClickSelectSeed(0);
        d.OnClickSelectSeed(1);
        Assert.Same(GameStatic.SeedPrefs[1], GameStatic.GetSeedPrefSelected());
        Assert.Equal(0, GameStatic.SeedPrefs[0].selected);
        d.OnClickSelectSeed(2);
        Assert.Equal(0, GameStatic.SeedPrefs[2].selected);
        Assert.Same(GameStatic.SeedPrefs[1], GameStatic.GetSeedPrefSelected());
    }
}

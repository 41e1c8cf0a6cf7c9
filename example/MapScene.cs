using System;
using System.Linq;
using StandIn;
using Tiled2Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// The "map" scene as it holds its objects: the event manager, the camera, the hub (SceneWidget) with
/// each of its dialogs closed on a GameObject of its own and their data, the buttons of stage 0 (the boss the
/// first tutorial step points at) and of stages 1-3 (the flags the hub's tutorials point at), and the red
/// dots of the heroes, soldiers, skills and achievements buttons.
/// Tests reach a dialog through its SceneWidget field, e.g. Dialog&lt;Dialog_Heroes&gt;(widget, "Dialog_Heroes").
/// </summary>
public static class MapScene
{
    /// <summary>
    /// Where the daily login and the chests ask the time, as the hub does (the game server's time).
    /// </summary>
    public const string TimeUrl = "https://goo.gl/WVtxLy";

    private static readonly int[] heroIds = { 90001, 90002, 90003, 90004, 90005, 90006, 90007 };
    private static readonly int[] soldierIds = { 61001, 61002, 61003, 61004, 61005, 62001, 62002, 62003, 62004, 62005, 63001, 63002, 63003, 63004, 63005 };

    private static readonly (string field, Type type)[] dialogs =
    {
        ("dialogBattleView", typeof(Dialog_Battle)), ("Dialog_Heroes", typeof(Dialog_Heroes)),
        ("Dialog_Soldier", typeof(Dialog_Soldiers)), ("Dialog_Skill", typeof(Dialog_Skill)),
        ("Dialog_Store", typeof(Dialog_Shop)), ("Dialog_Achievement", typeof(Dialog_Achievement)),
        ("Dialog_Setting", typeof(Dialog_Setting)), ("Dialog_Treasure", typeof(Dialog_Treasure)),
        ("Dialog_DailyLogin", typeof(Dialog_DailyLogin)), ("Dialog_VIPCard", typeof(Dialog_VipCard)),
        ("Dialog_Items", typeof(Dialog_Items)), ("Dialog_Lina", typeof(Dialog_Lina)),
        ("Dialog_Thad", typeof(Dialog_Thad)), ("Dialog_Gift", typeof(Dialog_Gift))
    };

    /// <summary>
    /// Makes the scene; <paramref name="dialog"/> configures each dialog (by its type) before the hub wakes.
    /// </summary>
    public static SceneWidget Build(Action<Component> dialog = null)
    {
        FirstScene.Make<EventManager>();
        FirstScene.Services();
        Camera camera = Scene.Camera();
        SceneWidget hub = Scene.Make<SceneWidget>(widget =>
        {
            Scene.Set(widget, "mainCamera", camera);
            Scene.Set(widget, "tiledMap1", Map(-10f));
            Scene.Set(widget, "tiledMap2", Map(10f));
            Boss(0, 0f);
            Scene.Set(widget, "tfFlagButton2", Flag(1, 2f));
            Scene.Set(widget, "tfFlagButton3", Flag(2, 4f));
            Scene.Set(widget, "tfFlagButton4", Flag(3, 6f));
            foreach ((string field, Type type) in dialogs)
            {
                Component d = (Component)typeof(Scene).GetMethod("Dialog").MakeGenericMethod(type).Invoke(null, new object[] { null });
                Configure(d, widget);
                dialog?.Invoke(d);
                Assets.FillPlaceholders(d);
                Scene.Set(widget, field, d.gameObject);
            }
            Scene.Set(widget, "packageBtn", new GameObject[3]);
            Scene.Set(widget, "spriteHeaders", new Sprite[7]);
            Scene.Set(widget, "heroSouls", new GameObject[7]);
            Scene.Set(widget, "summonSouls", new GameObject[15]);
            Scene.Set(widget, "jewels", new GameObject[3]);
            Scene.Set(widget, "props", new GameObject[6]);
        });
        FirstScene.Make<NotiOfHero>(n => Scene.Set(n, "dialogHero", Dialog<Dialog_Heroes>(hub, "Dialog_Heroes")));
        FirstScene.Make<NotiOfSoldier>(n => Scene.Set(n, "dialogSoldier", Dialog<Dialog_Soldiers>(hub, "Dialog_Soldier")));
        FirstScene.Make<NotiOfSkill>(n => Scene.Set(n, "dialogSkill", Dialog<Dialog_Skill>(hub, "Dialog_Skill")));
        FirstScene.Make<NotiOfAchievement>(n => Scene.Set(n, "dialogAchievement", Dialog<Dialog_Achievement>(hub, "Dialog_Achievement")));
        return hub;
    }

    public static T Dialog<T>(SceneWidget widget, string field) where T : Component
    {
        return ((GameObject)Scene.Get(widget, field)).GetComponent<T>();
    }

    /// <summary>
    /// The data, the sized arrays and the hub reference that a dialog of the hub holds in the scene.
    /// </summary>
    private static void Configure(Component d, SceneWidget widget)
    {
        switch (d)
        {
            case Dialog_Battle battle:
                Scene.Set(battle, "miniMapSprites", new Sprite[60]);
                break;
            case Dialog_Heroes heroes:
                Heroes(heroes);
                Scene.Set(heroes, "sceneWidget", widget);
                break;
            case Dialog_Soldiers soldiers:
                Soldiers(soldiers);
                break;
            case Dialog_Skill skill:
                Scene.Set(skill, "ui_icons", new Sprite[4]);
                Scene.Set(skill, "img_select", new Image[4]);
                Scene.Set(skill, "ico_selected", Marks(skill, 4));
                Scene.Set(skill, "ico_seed_selected", Marks(skill, 3));
                Scene.Set(skill, "txtSupportName", new TextMeshProUGUI[4]);
                Scene.Set(skill, "txtRuneName", new TextMeshProUGUI[3]);
                break;
            case Dialog_Shop shop:
                shop._saleValue = new GameObject[5];
                Scene.Set(shop, "img_btn_tabs", new Image[3]);
                Scene.Set(shop, "txt_btn_title_outline", new NicerOutline[3]);
                Scene.Set(shop, "txt_items", new Text[6]);
                Scene.Set(shop, "txt_itemdes", new Text[6]);
                Scene.Set(shop, "sceneWidget", widget);
                break;
            case Dialog_DailyLogin daily:
                Scene.Set(daily, "dayItems", Enumerable.Range(0, 30).Select(i => Scene.Dialog<DayItem>(day => Scene.Set(day, "idx", i))).ToArray());
                Scene.Set(daily, "UseOnlineTime", true);
                Scene.Set(daily, "OnlineTimeUrl", TimeUrl);
                break;
            case Dialog_Treasure treasure:
                Scene.Set(treasure, "UseOnlineTime", true);
                Scene.Set(treasure, "OnlineTimeUrl", TimeUrl);
                Scene.Set(treasure, "text", "");
                Scene.Set(treasure, "sceneWidget", widget);
                break;
            case Dialog_Achievement achievement:
                GameObject rows = new GameObject("Achievement rows");
                rows.SetActive(false);
                Scene.Set(achievement, "achievementPrefab", Row<AchievementItem>(rows.transform));
                Scene.Set(achievement, "dailyAchievementPrefab", Row<DailyAchievementItem>(rows.transform));
                Scene.Set(achievement, "rewardIconSprites", new[] { new IconReward { name = "diamond" }, new IconReward { name = "potion" } });
                Scene.Set(achievement, "achievementIconSprites", new Sprite[1]);
                achievement.scrollMissions = new GameObject[2];
                achievement.btnMissions = new Image[2];
                achievement.spriteButton = new Sprite[2];
                break;
            case Dialog_VipCard _:
            case Dialog_Items _:
            case Dialog_Lina _:
            case Dialog_Thad _:
                Scene.Set(d, "_sceneWidget", widget);
                break;
        }
    }

    private static void Heroes(Dialog_Heroes d)
    {
        Scene.Set(d, "soulCost", Resources.Load<HeroSoulCostBase>("data/heroes/soulcost"));
        Scene.Set(d, "arrHeroItems", heroIds.Select(id => Resources.Load<HeroItemBase>("data/heroes/" + id)).ToList());
        Scene.Set(d, "arrSkillItems", heroIds.Select(id => new ListWrapper
        {
            arrSkill = Enumerable.Range(1, 4).Select(n => Resources.Load<SkillItemBase>("data/skills/" + id + "_" + n)).ToList()
        }).ToArray());
        Scene.Set(d, "spriteIconSkill", heroIds.Select(id => new SpriteWrapper { arrSprite = new Sprite[4] }).ToArray());
        Scene.Set(d, "headTransform", new RectTransform[7]);
        Scene.Set(d, "spriteAvatrs", new Sprite[7]);
        Scene.Set(d, "spriteSouls", new Sprite[7]);
        Scene.Set(d, "imgBgSkill", new Image[4]);
        Scene.Set(d, "imgIconSkill", new Image[4]);
    }

    private static void Soldiers(Dialog_Soldiers d)
    {
        SoldierItemBase[] items = soldierIds.Select(id => Resources.Load<SoldierItemBase>("data/soldiers/" + id)).ToArray();
        Transform root = (Transform)Scene.Get(d, "root");
        Scene.Set(d, "arrSoldierItems", items);
        Scene.Set(d, "guiIconSoldier", items.Select((item, i) =>
        {
            GameObject go = new GameObject("icon" + i);
            go.transform.SetParent(root);
            GuiIconSoldier icon = go.AddComponent<GuiIconSoldier>();
            icon.idx = i;
            icon.summonID = (EnumID.SoldierID)item.id;
            Scene.Set(icon, "soldierBase", item);
            Assets.FillPlaceholders(icon);
            return icon;
        }).ToArray());
        Scene.Set(d, "imgBorderIcons", new Image[15]);
        Scene.Set(d, "spriteIconDetails", new Sprite[15]);
        Scene.Set(d, "spriteIconSouls", new Sprite[15]);
    }

    /// <summary>
    /// A row prefab of a list: an active object kept out of the scene under the inactive holder.
    /// </summary>
    private static GameObject Row<T>(Transform holder) where T : Component
    {
        GameObject row = Scene.Dialog<T>().gameObject;
        row.transform.SetParent(holder);
        row.SetActive(true);
        return row;
    }

    /// <summary>
    /// The selection marks of the skill rows, hidden until a row is selected.
    /// </summary>
    private static GameObject[] Marks(Dialog_Skill d, int count)
    {
        return Enumerable.Range(0, count).Select(i =>
        {
            GameObject mark = new GameObject("mark" + i);
            mark.transform.SetParent(d.transform);
            mark.SetActive(false);
            return mark;
        }).ToArray();
    }

    /// <summary>
    /// The flag of a stage on the map at x, named after its stage (BtnFlag1 ...).
    /// </summary>
    public static BtnFlag Flag(int stage, float x)
    {
        return FirstScene.Make<BtnFlag>(flag =>
        {
            flag.name = "BtnFlag" + stage;
            flag.transform.position = new Vector3(x, 0f, 0f);
            Scene.Set(flag, "idxLevel", stage);
            Scene.Set(flag, "dots", new GameObject[2]);
            Assets.FillPlaceholders(flag);
        });
    }

    /// <summary>
    /// The boss button of a stage on the map at x, named after its stage (BtnBoss0 ...).
    /// </summary>
    public static BtnBoss Boss(int stage, float x)
    {
        return FirstScene.Make<BtnBoss>(boss =>
        {
            boss.name = "BtnBoss" + stage;
            boss.transform.position = new Vector3(x, 0f, 0f);
            boss.idxBoss = stage;
            Scene.Set(boss, "dots", new GameObject[2]);
            Assets.FillPlaceholders(boss);
        });
    }

    /// <summary>
    /// One of the two map halves, 20 units wide, its left edge at x.
    /// </summary>
    private static TiledMap Map(float x)
    {
        return FirstScene.Make<TiledMap>(map =>
        {
            map.transform.position = new Vector3(x, 5f, 0f);
            map.MapWidthInPixels = 2000;
            map.MapHeightInPixels = 1000;
        });
    }
}

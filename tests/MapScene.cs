using System;
using System.Linq;
using StandIn;
using Tiled2Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "map" scene as it holds its objects: the services kept from the boot scene, the camera, the
/// event manager, the hub (SceneWidget) with each of its dialogs closed on a GameObject of its own, and the
/// flags of stages 1-3 that the hub's tutorials point at.
/// Tests reach a dialog through its SceneWidget field, e.g. Dialog&lt;Dialog_Heroes&gt;(widget, "Dialog_Heroes").
/// </summary>
public static class MapScene
{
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
        FirstScene.Make<DataManager>();
        FirstScene.Make<InappController>();
        FirstScene.Make<AdsController>();
        Camera camera = Scene.Camera();
        FirstScene.Make<EventManager>();
        return FirstScene.Make<SceneWidget>(widget =>
        {
            Scene.Set(widget, "mainCamera", camera);
            Scene.Set(widget, "tiledMap1", Map(-10f));
            Scene.Set(widget, "tiledMap2", Map(10f));
            Scene.Set(widget, "tfFlagButton2", Flag(1, 2f));
            Scene.Set(widget, "tfFlagButton3", Flag(2, 4f));
            Scene.Set(widget, "tfFlagButton4", Flag(3, 6f));
            foreach ((string field, Type type) in dialogs)
            {
                Component d = (Component)typeof(Scene).GetMethod("Dialog").MakeGenericMethod(type).Invoke(null, new object[] { null });
                if (d is Dialog_Battle)
                {
                    Scene.Set(d, "miniMapSprites", new Sprite[60]);
                }
                dialog?.Invoke(d);
                StandIn.Assets.FillPlaceholders(d);
                Scene.Set(widget, field, d.gameObject);
            }
            Scene.Set(widget, "packageBtn", new GameObject[3]);
            Scene.Set(widget, "spriteHeaders", new Sprite[7]);
            Scene.Set(widget, "heroSouls", new GameObject[7]);
            Scene.Set(widget, "summonSouls", new GameObject[15]);
            Scene.Set(widget, "jewels", new GameObject[3]);
            Scene.Set(widget, "props", new GameObject[6]);
            StandIn.Assets.FillPlaceholders(widget);
        });
    }

    /// <summary>
    /// Sets the data and the sized arrays of the heroes, soldiers and skill dialogs as the map scene holds
    /// them; a Build configuration.
    /// </summary>
    public static void Screens(Component d)
    {
        if (d is Dialog_Heroes heroes)
        {
            Heroes(heroes);
        }
        else if (d is Dialog_Soldiers soldiers)
        {
            Soldiers(soldiers);
        }
        else if (d is Dialog_Skill skill)
        {
            Scene.Set(skill, "ui_icons", new Sprite[4]);
            Scene.Set(skill, "img_select", new Image[4]);
            Scene.Set(skill, "ico_selected", Marks(skill, 4));
            Scene.Set(skill, "ico_seed_selected", Marks(skill, 3));
            Scene.Set(skill, "txtSupportName", new TextMeshProUGUI[4]);
            Scene.Set(skill, "txtRuneName", new TextMeshProUGUI[3]);
        }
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

    public static T Dialog<T>(SceneWidget widget, string field) where T : Component
    {
        return ((GameObject)Scene.Get(widget, field)).GetComponent<T>();
    }

    /// <summary>
    /// The flag of a stage on the map at x (stages 1-3 are in every Build: the hub's tutorial flags).
    /// </summary>
    public static BtnFlag Flag(int stage, float x)
    {
        return FirstScene.Make<BtnFlag>(flag =>
        {
            flag.transform.position = new Vector3(x, 0f, 0f);
            Scene.Set(flag, "idxLevel", stage);
            Scene.Set(flag, "dots", new GameObject[2]);
            StandIn.Assets.FillPlaceholders(flag);
        });
    }

    /// <summary>
    /// The boss button of a stage on the map at x.
    /// </summary>
    public static BtnBoss Boss(int stage, float x)
    {
        return FirstScene.Make<BtnBoss>(boss =>
        {
            boss.transform.position = new Vector3(x, 0f, 0f);
            boss.idxBoss = stage;
            Scene.Set(boss, "dots", new GameObject[2]);
            StandIn.Assets.FillPlaceholders(boss);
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

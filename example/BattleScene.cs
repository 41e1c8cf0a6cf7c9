using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "game" scene as it holds its objects: the event manager and pool, GameManager with its
/// prefabs, the main camera with CameraManager and the minimap, camp A and tower A on the left, camp B
/// and tower B on the right, the HUD (UIManager; UICampA with each nation's unlock button and summon
/// bar; the hero's and the castle's skill buttons; the bag and its six slots, priced as in the shop)
/// with its dialogs closed, and the loading transition with its doors shut.
/// Tests reach a dialog through its UIManager field, e.g. Dialog&lt;Dialog_GameWin&gt;(ui, "dialogGameWined").
/// </summary>
public static class BattleScene
{
    public static readonly Vector3 CampAPosition = new Vector3(-6.5f, -0.5f, 0f);
    public static readonly Vector3 CampBPosition = new Vector3(20.5f, -0.5f, 0f);

    /// <summary>
    /// Makes the scene for the stage and mode that the map set in GameStatic (curStageNum, curStageMode).
    /// </summary>
    public static GameManager Build()
    {
        return Build<GameManager>();
    }

    /// <summary>
    /// The same scene with another scene controller, e.g. GameManagerArena on the arena map.
    /// </summary>
    public static T Build<T>() where T : GameManager
    {
        FirstScene.Make<EventManager>();
        FirstScene.Services();
        FirstScene.Make<PoolManager>();
        GameObject transition = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("ui/loading"));

        T gm = Scene.Make<T>(g =>
        {
            g.tag = "GameManager";
            g.SceneTranstion = transition;
            g.soldierSpawnEffect = Effect("spawn");
            g.effectPoison = Effect("poison");
            g.effectFreeze = Effect("freeze");
            foreach (string name in new[] { "bloodEffect", "hitText", "textHP", "goldRewardEffect", "heapOfGold", "heapOfDiamond",
                "explosiveEffect", "campEffect", "armorBreakingEffect", "damageEffect", "deffEffect", "slowEffect", "stunEffect" })
            {
                Scene.Set(g, name, Effect(name.Replace("Effect", "")));
            }
            Scene.Set(g, "soldierPrefabs", SoldierPrefabs());
            g.supportFire = Resources.Load<GameObject>("npc/support/fire");
            g.supportHp = Resources.Load<GameObject>("npc/support/hp");
            g.supportMist = Resources.Load<GameObject>("npc/support/mist");
            g.supportTower = Resources.Load<GameObject>("npc/support/tower");
            g.bodyMissions = new GameObject("bodyMissions").transform;
        });

        MainCamera();
        gm.minimapController = Scene.Make<MinimapController>(m =>
        {
            Scene.Set(m, "iconMonster", Effect("iconMonster"));
            Scene.Set(m, "iconBoss", Effect("iconBoss"));
        });

        Camps();
        gm.uiManager = Hud();
        for (int nation = 0; nation < 3; nation++)
        {
            SummonBar(nation);
        }
        for (int type = 0; type < 4; type++)
        {
            SkillButton<BtnSkill>(type + 1);
            SkillButton<BtnSkillMap>(type);
        }
        return gm;
    }

    public static T Dialog<T>(UIManager ui, string field) where T : Component
    {
        return ((GameObject)Scene.Get(ui, field)).GetComponent<T>();
    }

    public static GameObject Effect(string name)
    {
        return Resources.Load<GameObject>("npc/effect/" + name);
    }

    /// <summary>
    /// A tower of the given kind as the scene places it; enemy towers take their bullets and
    /// spawned monsters from the npc prefabs.
    /// </summary>
    public static T Tower<T>(Vector3 position) where T : Component
    {
        bool enemy = typeof(MonsterBase).IsAssignableFrom(typeof(T));
        return Scene.Make<T>(t =>
        {
            t.tag = enemy ? "Monster" : "Soldier";
            t.gameObject.layer = LayerMask.NameToLayer(enemy ? "Monster_Layer" : "Soldier_Layer");
            t.transform.position = position;
            t.gameObject.AddComponent<Animator>();
            t.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1f, 1.5f);
            Scene.Set(t, "animator", t.GetComponent<Animator>());
            Scene.Set(t, "box2D", t.GetComponent<BoxCollider2D>());
            if (typeof(T) == typeof(TowerA))
            {
                Scene.Set(t, "isTower", true);
                Scene.Set(t, "layerMask", (LayerMask)(1 << LayerMask.NameToLayer("Monster_Layer")));
                Scene.Set(t, "bullet", Resources.Load<GameObject>("npc/bullet/tower"));
            }
            else if (typeof(T) == typeof(TowerB3))
            {
                Scene.Set(t, "monster1", Resources.Load<GameObject>("npc/monster/11001"));
                Scene.Set(t, "monster3", Resources.Load<GameObject>("npc/monster/11003"));
            }
            else
            {
                Scene.Set(t, "layerMask", (LayerMask)(1 << LayerMask.NameToLayer("Soldier_Layer")));
                Scene.Set(t, "bullet", Resources.Load<GameObject>(typeof(T) == typeof(TowerB) ? "npc/bullet/towerB" : "npc/bullet/towerB2"));
            }
        });
    }

    /// <summary>
    /// The main camera at (0, 0, -10) with the map-framing viewport camera and the minimap's frame,
    /// ends and rows.
    /// </summary>
    private static CameraManager MainCamera()
    {
        GameObject go = new GameObject("Main Camera");
        go.SetActive(false);
        go.tag = "MainCamera";
        go.transform.position = new Vector3(0f, 0f, -10f);
        Camera camera = go.AddComponent<Camera>();
        CameraManager manager = go.AddComponent<CameraManager>();
        manager.mainCamera = camera;
        manager.anchorMultiResolution = go.AddComponent<AnchorMultiResolution>();
        manager.viewportCamera = new GameObject("Viewport Camera").AddComponent<Camera>();
        manager.viewportCamera.orthographicSize = 9f;
        manager.miniCenterLeft = Point("miniCenterLeft", -4f, 4f);
        manager.miniCenterRight = Point("miniCenterRight", 4f, 4f);
        manager.miniLowerLeft = Point("miniLowerLeft", -4f, 3.5f);
        manager.miniUpperRight = Point("miniUpperRight", 4f, 4.5f);
        manager.targetLayerMask = 1 << LayerMask.NameToLayer("Soldier_Layer");
        manager.poisonPrefab = Resources.Load<GameObject>("npc/item/poison");
        manager.speedPrefab = Resources.Load<GameObject>("npc/item/speed");
        manager.freezePrefab = Resources.Load<GameObject>("npc/item/freeze");
        manager.wrathPrefab = Resources.Load<GameObject>("npc/item/wrath");
        manager.thunderPrefab = Resources.Load<GameObject>("npc/item/thunder");
        StandIn.Assets.FillPlaceholders(manager);
        manager.commViewRect.SetParent(null);
        manager.commViewRect.sizeDelta = new Vector2(2f, 1f);
        manager.commView = manager.commViewRect;
        go.SetActive(true);
        return manager;
    }

    /// <summary>
    /// The summonable soldiers' prefabs, at the index of their id as BtnSummon reads them.
    /// </summary>
    private static GameObject[] SoldierPrefabs()
    {
        return Array.ConvertAll(Array.FindAll(GameStatic.SoldierPrefs, s => s.Type > 0), s => Resources.Load<GameObject>("npc/soldier/" + s.Id));
    }

    /// <summary>
    /// The castle panel's unlock button of a nation (0-2).
    /// </summary>
    public static BtnUnlockSummon UnlockSummon(int nation)
    {
        return UnityEngine.Object.FindObjectOfType<UICampA>().root.transform.Cast<Transform>()
            .Select(t => t.GetComponent<BtnUnlockSummon>()).First(u => u.summonType == nation + 1);
    }

    /// <summary>
    /// The castle panel's unlock button of a nation (0-2) over the five summon buttons of the bar,
    /// one per castle level, hidden until unlocked; named BtnUnlockSummon0 and BtnSummon61001 ... after
    /// the nation and the soldier of the slot.
    /// </summary>
    private static void SummonBar(int nation)
    {
        UICampA panel = UnityEngine.Object.FindObjectOfType<UICampA>();
        BtnSummon[] bar = new BtnSummon[5];
        for (int i = 0; i < bar.Length; i++)
        {
            bar[i] = Scene.Dialog<BtnSummon>(b =>
            {
                b.name = "BtnSummon" + (61001 + nation * 1000 + i);
                b.icons = new Sprite[3];
                b.timeCooldown = 5;
                b.cost = 100 * (i + 1);
            });
        }
        BtnUnlockSummon unlock = Scene.Dialog<BtnUnlockSummon>(u =>
        {
            u.icons = new Sprite[5];
            u.arrSummonID = new EnumID.SoldierID[5];
            for (int i = 0; i < 5; i++)
            {
                u.arrSummonID[i] = (EnumID.SoldierID)(61001 + nation * 1000 + i);
            }
            u.arrBtnSummon = bar;
            u.arrCost = panel.arrCost;
            u.name = "BtnUnlockSummon" + nation;
            u.summonType = nation + 1;
        });
        unlock.transform.SetParent(panel.root.transform, false);
        unlock.gameObject.SetActive(true);
    }

    /// <summary>
    /// A shown skill button: BtnSkill of a hero skill (type 1-4) or BtnSkillMap of a castle support skill,
    /// named after the type its On Click passes (BtnSkill1, BtnSkillMap0 ...).
    /// </summary>
    private static void SkillButton<T>(int type) where T : Component
    {
        T button = Scene.Dialog<T>(b =>
        {
            b.name = typeof(T).Name + type;
            if (b is BtnSkill)
            {
                Scene.Set(b, "type", type);
            }
        });
        button.gameObject.SetActive(true);
    }

    private static Transform Point(string name, float x, float y)
    {
        Transform t = new GameObject(name).transform;
        t.position = new Vector3(x, y, 0f);
        return t;
    }

    /// <summary>
    /// Camp A's hit box is a child tagged CampA under the controller, around its centre point; camp B
    /// is hit on itself.
    /// </summary>
    private static void Camps()
    {
        GameObject containerA = new GameObject("CampAContainer") { tag = "CampAContainer" };
        containerA.transform.position = CampAPosition;
        Scene.Make<CampAController>(camp =>
        {
            camp.transform.SetParent(containerA.transform, false);
            camp.tag = "CampA";
            camp.animator = camp.gameObject.AddComponent<Animator>();
            camp.layerMask = 1 << LayerMask.NameToLayer("Soldier_Layer");
            GameObject hit = new GameObject("collider") { tag = "CampA", layer = LayerMask.NameToLayer("Soldier_Layer") };
            hit.transform.SetParent(camp.transform, false);
            BoxCollider2D box = hit.AddComponent<BoxCollider2D>();
            box.size = new Vector2(1.2f, 3f);
            box.offset = new Vector2(-0.3f, -0.45f);
        });
        GameObject containerB = new GameObject("CampBContainer") { tag = "CampBContainer" };
        containerB.transform.position = CampBPosition;
        Scene.Make<CampBController>(camp =>
        {
            camp.transform.SetParent(containerB.transform, false);
            camp.tag = "CampB";
            camp.gameObject.layer = LayerMask.NameToLayer("Monster_Layer");
            Scene.Set(camp, "animator", camp.gameObject.AddComponent<Animator>());
            BoxCollider2D box = camp.gameObject.AddComponent<BoxCollider2D>();
            box.size = new Vector2(1.5f, 3f);
            Scene.Set(camp, "boxCollider", box);
        });
        Tower<TowerA>(new Vector3(-3.5f, -0.5f, 0f));
        Tower<TowerB>(new Vector3(17f, -0.5f, 0f));
    }

    private static UIManager Hud()
    {
        Dialog_GameWin win = Scene.Dialog<Dialog_GameWin>(d => d.gameObject.AddComponent<Animator>());
        Dialog_Reward reward = Scene.Dialog<Dialog_Reward>(d =>
        {
            for (int i = 1; i <= 4; i++)
            {
                Button card = new GameObject("btnCard" + i).AddComponent<Button>();
                card.gameObject.AddComponent<Animator>();
                Scene.Set(d, "btnCard" + i, card);
            }
            Scene.Set(d, "txtReward", new GameObject("txtReward").AddComponent<Text>().gameObject);
            Scene.Set(d, "cardsTranform", new Transform[4]);
            Scene.Set(d, "props", new GameObject[6]);
            Scene.Set(d, "jewels", new GameObject[3]);
            Scene.Set(d, "heroSouls", new GameObject[7]);
            Scene.Set(d, "summonSouls", new GameObject[15]);
        });
        Scene.Set(win, "dialogReward", reward.gameObject);
        Dialog_GameOver over = Scene.Dialog<Dialog_GameOver>(d =>
        {
            d.gameObject.AddComponent<Animator>();
            d.gameObject.AddComponent<Dialog_GameEnded>();
        });
        Dialog_Mission mission = Scene.Dialog<Dialog_Mission>(d => Scene.Set(d, "dialogGameWin", win));

        FirstScene.Make<UICampA>(u =>
        {
            u.animator = u.gameObject.AddComponent<Animator>();
            u.arrCost = new[] { 500, 1000, 1500, 2000, 2500 };
            u.root.SetActive(false);
            u.hotkeyCampA.SetActive(false);
        });
        BtnBag bag = FirstScene.Make<BtnBag>(b =>
        {
            b.listItems = new RectTransform[0];
            b.listObject.SetActive(false);
        });
        int[] prices = { 120, 45, 60, 60, 90, 30 };
        BtnItemBag[] items = new BtnItemBag[prices.Length];
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = FirstScene.Make<BtnItemBag>(b =>
            {
                b.name = "BtnItemBag" + i;
                b.index = i;
                b.cost = prices[i];
            });
        }
        UIManager ui = Scene.Make<UIManager>(u =>
        {
            Scene.Set(u, "dialogGameEnded", over.gameObject);
            Scene.Set(u, "dialogGameWined", win.gameObject);
            Scene.Set(u, "dialogReward", reward.gameObject);
            Scene.Set(u, "dialogMission", mission.gameObject);
            Scene.Set(u, "dialogPause", Scene.Dialog<Dialog_Pause>().gameObject);
            Scene.Set(u, "dialogTutorial", Scene.Dialog<Dialog_Tutorial>().gameObject);
            Scene.Set(u, "spriteIconSkill", Array.ConvertAll(new SpriteIconSKill[7], s => new SpriteIconSKill { arrSprite = new Sprite[4] }));
            Scene.Set(u, "transIconSkill", new RectTransform[4]);
            Scene.Set(u, "transIconSupport", new RectTransform[4]);
            Scene.Set(u, "spriteAvatarPlayer", new Sprite[7]);
            u.btnBag = bag;
            u.btnItemBag = items[0];
        }, u =>
        {
            ((GameObject)Scene.Get(u, "guiWarning")).SetActive(false);
            ((GameObject)Scene.Get(u, "priceReborn")).SetActive(false);
        });
        Scene.Set(win, "uiManager", ui);
        return ui;
    }
}

using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The "PVPMode" scene: the battle scene's objects (BattleScene) with DialogWinPVP as the HUD's win
/// dialog and PVPController with the opponent's hero and soldier prefabs and the two sides' health
/// bars; and the arena: the battle scene with GameManagerArena on the arena map.
/// </summary>
public static class PVPScene
{
    /// <summary>
    /// Each side's health as the scene sets it; PVPController then sets the opponent's to his team's.
    /// </summary>
    public const float Health = 1000f;

    public static PVPController Build()
    {
        GameManager gm = BattleScene.Build();
        UIManager ui = gm.uiManager;
        DialogWinPVP win = Scene.Dialog<DialogWinPVP>(d =>
        {
            d.gameObject.AddComponent<Animator>();
            Scene.Set(d, "uiManager", ui);
        });
        Scene.Set(ui, "dialogGameWined", win.gameObject);
        // No unit can hurt camp A or tower A in PVP: they stand on a layer no unit aims at.
        CampAController campA = Object.FindObjectOfType<CampAController>();
        campA.layerMask = 1 << LayerMask.NameToLayer("Default");
        campA.GetComponentInChildren<BoxCollider2D>().gameObject.layer = LayerMask.NameToLayer("Default");
        Object.FindObjectOfType<TowerA>().gameObject.layer = LayerMask.NameToLayer("Default");

        GameObject prefabs = new GameObject("PVP prefabs");
        prefabs.SetActive(false);
        return FirstScene.Make<PVPController>(p =>
        {
            p._gameManager = gm;
            p.playerPVP = Array.ConvertAll(p.arrIDHero, id => EnemyHero(id, prefabs.transform));
            p.soldierPVP = Array.ConvertAll(p.arrIDSoldier, id => EnemySoldier(id, prefabs.transform));
            p.healthEnemy = p.healthCurrentEnemy = Health;
            p.healthPlayer = p.healthCurrentPlayer = Health;
        });
    }

    /// <summary>
    /// The arena map's battle: GameStatic.isArenaMode set, the scene controller GameManagerArena.
    /// </summary>
    public static GameManagerArena Arena()
    {
        GameStatic.isArenaMode = true;
        return BattleScene.Build<GameManagerArena>();
    }

    /// <summary>
    /// The opponent's hero: the hero prefab on the monsters' side, aiming at the player's hero and soldiers.
    /// </summary>
    private static GameObject EnemyHero(string id, Transform prefabs)
    {
        GameObject go = Object.Instantiate(Resources.Load<GameObject>("npc/hero/" + id), prefabs);
        go.tag = "Monster";
        go.layer = LayerMask.NameToLayer("Monster_Layer");
        PlayerController hero = go.GetComponent<PlayerController>();
        hero.targetLayerMask = hero.layerMask = (1 << LayerMask.NameToLayer("Player_Layer")) | (1 << LayerMask.NameToLayer("Soldier_Layer"));
        return go;
    }

    /// <summary>
    /// The opponent's soldier: the soldier prefab with PVPUnit, which puts it on the monsters' side.
    /// </summary>
    private static GameObject EnemySoldier(string id, Transform prefabs)
    {
        GameObject go = Object.Instantiate(Resources.Load<GameObject>("npc/soldier/" + id), prefabs);
        go.AddComponent<PVPUnit>().isEnemies = true;
        return go;
    }
}

/*
 * Runs the arena match on one client. Start finds both camp anchor points, sets tower HP, shows
 * the loading fade-out and then fires the START game-state event. OnGameStart spawns this client's
 * hero and squad through Photon and starts a gold tick each second. Each client spawns only the
 * side chosen by isEnemy. OnPhotonSerializeView shares the soldiers' Photon view IDs so that every
 * client can rebuild the opposing camp's GameObject list, which units use for targeting.
 */
using Firebase.Analytics;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameManagerArena : GameManager, IPunObservable
{
    public bool isStartGame;
    public bool isEnemy;

    /// <summary>
    /// Photon view IDs of the camp A soldiers made by SpawnUnit; the hero from SpawnPlayer is never
    /// added. These ID lists are what gets synced, because a view ID resolves on every client while
    /// a GameObject reference does not.
    /// </summary>
    private System.Collections.Generic.List<int> listIDCampA = new System.Collections.Generic.List<int>();
    private System.Collections.Generic.List<int> listIDCampB = new System.Collections.Generic.List<int>();

    public override void Awake()
    {
        base.Awake();
    }

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public override void OnDisable()
    {
        base.OnDisable();
    }

    public override IEnumerator Start()
    {
        polyNav2D = PolyNav2D.current;
        // Both anchors are shifted by (0.32, -0.32) from their container; every spawn position in
        // SpawnPlayer and SpawnUnit is measured from these points.
        campAPos = GameObject.FindGameObjectWithTag("CampAContainer").transform.position + new Vector3(0.32f, -0.32f, 0f);
        campBPos = GameObject.FindGameObjectWithTag("CampBContainer").transform.position + new Vector3(0.32f, -0.32f, 0f);

        // Init Tower
        float hp = Formula.CalcHpTowerA((int)GameStatic.levelCampA);
        GameStatic.CurrentHpCampA = hp;
        GameStatic.HpCampA = hp;

        hp = Formula.CalcHpTowerB((int)GameStatic.curStageNum);
        GameStatic.CurrentHpCampB = hp;
        GameStatic.HpCampB = hp;

        // Increase gold in start game
        IncreaseGold();
        yield return new WaitForSeconds(1f);
        uiManager.CanShowUICampA();

        SceneTranstion.GetComponent<Dialog_Loading>().PrepareLoad(0);
        // The tutorial and the START event run only inside DoLoadOut's callback, after the
        // fade-out has been prepared and started.
        SceneTranstion.GetComponent<Dialog_Loading>().DoLoadOut(() =>
        {
            // Show tutorial
            tutorials.GetTutorial(2).Show(uiManager.ShowTutorial, Vector3.zero, Vector2.zero);
            uiManager.ShowTutorial33();
            EventManager.TriggerEvent(EventID.GameState.START, null);
        });
    }

    public override void OnGameStart(EventParam param)
    {
        // This appends "50001" on every call; SpawnUnit picks uniformly from arrSoldierID, so a
        // repeated entry raises that type's odds.
        arrSoldierID.Add("50001");
        SpawnPlayer(isEnemy);
        SpawnUnit();
        // IncreaseGold repeats every second starting at once, on top of the single call already
        // made in Start.
        InvokeRepeating("IncreaseGold", 0f, 1f);
        _isStart = true;
    }

    public override void SpawnPlayer(bool isEnemy)
    {
        // The prefab name is the int value of ID_90001 plus heroSelected; for example,
        // heroSelected 2 picks the prefab two IDs after ID_90001's. Both sides spawn from
        // campAPos: 17 units right for the enemy, 2 otherwise, and z becomes campAPos.z +
        // campAPos.y.
        GameObject player = PhotonNetwork.Instantiate("_mapArena/Player/" + ((int)EnumID.PlayerID.ID_90001 + (int)GameStatic.heroSelected),
            isEnemy ? campAPos + new Vector3(17f, 0, campAPos.y) : campAPos + new Vector3(2f, 0, campAPos.y), transform.rotation, 0);

        player.GetComponent<SoldierBase>().gameManager = this;

        if (isEnemy)
        {
            player.tag = "Monster";
            player.layer = LayerMask.NameToLayer("Monster_Layer");
            listCampB.Add(player);
        }
        else
        {
            player.tag = "Soldier";
            player.layer = LayerMask.NameToLayer("Soldier_Layer");
            listCampA.Add(player);
        }
        // Not every hero prefab carries PlayerControllerArena, so isEnemy is copied only when the
        // component exists.
        if (player.GetComponent<PlayerControllerArena>() != null)
            player.GetComponent<PlayerControllerArena>().isEnemy = isEnemy;
        // OnObjectReuse comes last, after gameManager, tag and layer have been assigned.
        player.GetComponent<SoldierBase>().OnObjectReuse();
    }


    public override void SpawnUnit()
    {
        int amountSoldiers = 0;
        int amountMonsters = 0;

        int maxAmountSoldier = 0;

        // Camp level sets the squad size: levels 0–1 give 3, 2–3 give 4, 4 gives 5 and 5 gives 6.
        // Any other level leaves 0, and no soldiers spawn.
        switch ((int)GameStatic.levelCampA)
        {
            case 0:
                maxAmountSoldier = 3;
                break;
            case 1:
                maxAmountSoldier = 3;
                break;
            case 2:
                maxAmountSoldier = 4;
                break;
            case 3:
                maxAmountSoldier = 4;
                break;
            case 4:
                maxAmountSoldier = 5;
                break;
            case 5:
                maxAmountSoldier = 6;
                break;

        }
        // Each client spawns only its own side: camp A when isEnemy is false, camp B otherwise.
        if (!isEnemy)
        {
            while (amountSoldiers < maxAmountSoldier)                                        // so luong linh spawn
            {
                // Points are found by retrying. A point within radius 1.5 of camp A is kept only
                // if its x is above 0.5 and it lies on the PolyNav2D mesh. For example, (0.8,
                // -0.3) is kept if valid, while (0.2, 1.0) is drawn again.
                Vector2 pos = Random.insideUnitCircle * 1.5f;

                if (pos.x > 0.5f)
                {
                    Vector2 soldierPosition = (Vector2)campAPos + pos;
                    if (polyNav2D.PointIsValid(soldierPosition))
                    {
                        // Pool effect when soldier spawning
                        PoolManager.instance.ReuseObject(soldierSpawnEffect, new Vector3(soldierPosition.x, soldierPosition.y, soldierPosition.y), Quaternion.identity);
                        // z copies y, the same as for the spawn effect. The view ID is recorded
                        // for OnPhotonSerializeView.
                        GameObject go = PhotonNetwork.Instantiate("npc/soldierArena/" + arrSoldierID[Random.Range(0, arrSoldierID.Count)], new Vector3(soldierPosition.x, soldierPosition.y, soldierPosition.y), Quaternion.identity, 0);
                        go.GetComponent<SoldierBase>().gameManager = this;
                        go.GetComponent<SoldierBase>().OnObjectReuse();
                        listCampA.Add(go);
                        listIDCampA.Add(go.GetPhotonView().viewID);
                        amountSoldiers++;
                    }
                }
            }
        }
        else
        {
            while (amountMonsters < maxAmountSoldier)                                        // monster spawn
            {

                Vector2 soldierPosition;
                // x and y come from two separate samples, and x is made non-negative. Once x > 1
                // is required and pos is subtracted, kept points lie 1–1.5 units left of camp B
                // and up to 1.5 above or below it.
                Vector2 pos = new Vector2(Mathf.Abs(Random.insideUnitCircle.x * 1.5f), Random.insideUnitCircle.y * 1.5f);
                if (pos.x > 1f)
                {
                    soldierPosition = (Vector2)campBPos - pos;
                    if (polyNav2D.PointIsValid(soldierPosition))
                    {
                        // Pool effect when soldier spawning
                        PoolManager.instance.ReuseObject(soldierSpawnEffect, new Vector3(soldierPosition.x, soldierPosition.y, soldierPosition.y), Quaternion.identity);
                        GameObject go = PhotonNetwork.Instantiate("npc/soldierArena/" + arrSoldierID[Random.Range(0, arrSoldierID.Count)], new Vector3(soldierPosition.x, soldierPosition.y, soldierPosition.y), Quaternion.identity, 0);
                        go.GetComponent<SoldierBase>().gameManager = this;
                        // Tag, layer and isEnemy are set before SetUpTagPVP, because that method
                        // reads isEnemy to choose its layer masks.
                        go.tag = "Monster";
                        go.layer = LayerMask.NameToLayer("Monster_Layer");
                        go.GetComponent<SoldierControllerArena>().isEnemy = true;
                        go.GetComponent<SoldierControllerArena>().SetUpTagPVP();
                        go.GetComponent<SoldierBase>().OnObjectReuse();
                        listCampB.Add(go);
                        listIDCampB.Add(go.GetPhotonView().viewID);
                        amountMonsters++;
                    }
                }
            }
        }
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo infor)
    {
        // The writer sends camp A's IDs and then camp B's; the reader must receive them in that
        // same order.
        if (stream.isWriting)
        {
            stream.SendNext(listIDCampA.ToArray());
            stream.SendNext(listIDCampB.ToArray());
        }
        else
        {
            // The received arrays replace the local ID lists. Only the opposing camp's GameObject
            // list is then rebuilt, and any view ID that does not resolve to a PhotonView on this
            // client is skipped.
            listIDCampA = ((int[])stream.ReceiveNext()).ToList();
            listIDCampB = ((int[])stream.ReceiveNext()).ToList();
            if (!isEnemy)
            {
                listCampB.Clear();
                foreach (int viewID in listIDCampB)
                {
                    if (PhotonView.Find(viewID) != null)
                        listCampB.Add(PhotonView.Find(viewID).gameObject);
                }
            }
            else
            {
                listCampA.Clear();
                foreach (int viewID in listIDCampA)
                {
                    if (PhotonView.Find(viewID) != null)
                        listCampA.Add(PhotonView.Find(viewID).gameObject);
                }
            }
            Debug.Log(listCampA.Count());
            Debug.Log(listCampB.Count());
        }

    }

}

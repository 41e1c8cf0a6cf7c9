using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle scene's controller: the stage's level data and map, the camps' health, the start of
/// the battle, the waves of monsters and the boss, the pooled effects, the two sides' units and the
/// mission locks.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; private set; }

    public UIManager uiManager;
    public GameObject SceneTranstion;
    [SerializeField] private GameObject[] soldierPrefabs;
    /// <summary>
    /// The summonable soldiers' prefabs by soldier id.
    /// </summary>
    public Dictionary<int, GameObject> soldierResources = new Dictionary<int, GameObject>();
    public GameObject soldierSpawnEffect;
    public GameObject supportFire;
    public GameObject supportHp;
    public GameObject supportMist;
    public GameObject supportTower;
    public GameObject effectPoison;
    public GameObject effectFreeze;
    public Transform bodyMissions;
    public MinimapController minimapController;
    public LevelItemBase levelItemBase;
    public MapObjects mapObject;
    public PolyNav2D polyNav2D;
    public GameObject _campA;
    public GameObject _campB;
    public Vector3 campAPos;
    public Vector3 campBPos;
    public List<GameObject> listCampA = new List<GameObject>();
    public List<GameObject> listCampB = new List<GameObject>();
    public List<GameObject> listPVPEnemy = new List<GameObject>();
    public List<string> arrSoldierID = new List<string>();
    public Tutorials tutorials = new Tutorials();
    public float PercentRecoverOfHero;
    public int idxWave;
    public int WaveTotal;
    /// <summary>
    /// Gold added each second of the battle, up to the gold cap.
    /// </summary>
    public int goldPerSecond = 10;
    protected bool _isStart;

    #region Effects
    [SerializeField] private GameObject bloodEffect;
    [SerializeField] private GameObject hitText;
    [SerializeField] private GameObject textHP;
    [SerializeField] private GameObject goldRewardEffect;
    [SerializeField] private GameObject heapOfGold;
    [SerializeField] private GameObject heapOfDiamond;
    [SerializeField] private GameObject explosiveEffect;
    [SerializeField] private GameObject campEffect;
    [SerializeField] private GameObject armorBreakingEffect;
    [SerializeField] private GameObject damageEffect;
    [SerializeField] private GameObject deffEffect;
    [SerializeField] private GameObject slowEffect;
    [SerializeField] private GameObject stunEffect;
    #endregion

    private List<int> lockedMissions = new List<int>();
    private Dictionary<int, BaseMission> missions = new Dictionary<int, BaseMission>();

    /// <summary>
    /// Runs before CameraManager.Awake, which loads the map this level names.
    /// </summary>
    public virtual void Awake()
    {
        Instance = this;
        GameStatic.IsWinOrLose = -1;
        foreach (GameObject prefab in soldierPrefabs)
        {
            soldierResources[(int)prefab.GetComponent<SoldierController>().selfID] = prefab;
        }
        levelItemBase = Resources.Load<LevelItemBase>("data/levels/" + ((int)GameStatic.curStageNum + 1));
        WaveTotal = levelItemBase.enemies.Count;
    }

    public virtual void OnEnable()
    {
        EventManager.RegisterListener(EventID.GameState.START, OnGameStart);
    }

    public virtual void OnDisable()
    {
        EventManager.RemoveListener(EventID.GameState.START, OnGameStart);
    }

    /// <summary>
    /// Sets the camps' health, opens the loading doors and then starts the battle: at once, or in
    /// the mission modes from stage index 9 after the briefing (Dialog_Mission raises START).
    /// </summary>
    public virtual IEnumerator Start()
    {
        polyNav2D = PolyNav2D.current;
        campAPos = GameObject.FindGameObjectWithTag("CampAContainer").transform.position + new Vector3(0.32f, -0.32f, 0f);
        campBPos = GameObject.FindGameObjectWithTag("CampBContainer").transform.position + new Vector3(0.32f, -0.32f, 0f);

        float hp = Formula.CalcHpTowerA((int)GameStatic.levelCampA);
        GameStatic.CurrentHpCampA = hp;
        GameStatic.HpCampA = hp;

        hp = Formula.CalcHpTowerB((int)GameStatic.curStageNum);
        GameStatic.CurrentHpCampB = hp;
        GameStatic.HpCampB = hp;

        IncreaseGold();
        yield return new WaitForSeconds(1f);
        uiManager.CanShowUICampA();

        SceneTranstion.GetComponent<Dialog_Loading>().PrepareLoad(0);
        SceneTranstion.GetComponent<Dialog_Loading>().DoLoadOut(() =>
        {
            tutorials.GetTutorial(2).Show(uiManager.ShowTutorial, Vector3.zero, Vector2.zero);
            uiManager.ShowTutorial33();
            if ((int)GameStatic.curStageNum >= 9 && GameStatic.curStageMode != GameStatic.Mode.Normal)
            {
                uiManager.ShowMission();
            }
            else
            {
                EventManager.TriggerEvent(EventID.GameState.START, null);
            }
        });
    }

    /// <summary>
    /// The missions of the stage are checked every frame of the running battle.
    /// </summary>
    void Update()
    {
        if (!_isStart || GameStatic.IsWinOrLose != -1 || (int)GameStatic.curStageNum < 9)
        {
            return;
        }
        if (GameStatic.curStageMode == GameStatic.Mode.Hard)
        {
            UpdateMissionPack1();
        }
        else if (GameStatic.curStageMode == GameStatic.Mode.Impossible)
        {
            UpdateMissionPack2();
        }
    }

    public virtual void OnGameStart(EventParam param)
    {
        SpawnPlayer(false);
        SpawnBoss();
        SpawnUnit();
        InvokeRepeating("IncreaseGold", 0f, 1f);
        _isStart = true;
    }

    /// <summary>
    /// The selected hero appears in front of camp A; a revive hands out the same hero again. In PVP
    /// he stands on the soldiers' layer, where the opponent's soldiers look for the player's units.
    /// </summary>
    public virtual void SpawnPlayer(bool isEnemy)
    {
        GameObject prefab = Resources.Load<GameObject>("npc/hero/" + ((int)EnumID.PlayerID.ID_90001 + (int)GameStatic.heroSelected));
        GameObject player = PoolManager.instance.ReuseObject(prefab, campAPos + new Vector3(2f, 0f, campAPos.y), Quaternion.identity);
        if (GameStatic.isPVPMode)
        {
            player.layer = LayerMask.NameToLayer("Soldier_Layer");
        }
        player.GetComponent<SoldierBase>().gameManager = this;
        player.GetComponent<PlayerController>().isEnemy = isEnemy;
        AddToSoldierContainer(player);
    }

    /// <summary>
    /// The level's boss waits near camp B until the last wave; a PVP battle has none.
    /// </summary>
    void SpawnBoss()
    {
        if (!string.IsNullOrEmpty(levelItemBase.bossID) && !GameStatic.isPVPMode)
        {
            PoolSpawnMonster(Resources.Load<GameObject>("npc/monster/" + levelItemBase.bossID), campBPos + new Vector3(-2f, 0f, 0f), Quaternion.identity);
        }
    }

    /// <summary>
    /// Spawns the next wave's monsters in front of camp B; after the last one the last wave comes
    /// again. Spawning the last wave raises LAST_WAVE. A PVP battle has no waves: its enemies are
    /// the opponent's units (PVPController).
    /// </summary>
    public virtual void SpawnUnit()
    {
        if (GameStatic.isPVPMode)
        {
            return;
        }
        foreach (WaveItem item in levelItemBase.enemies[Mathf.Min(idxWave, WaveTotal - 1)].waveGroup)
        {
            GameObject prefab = Resources.Load<GameObject>("npc/monster/" + item.id);
            for (int i = 0; i < item.num;)
            {
                Vector2 pos = new Vector2(Mathf.Abs(Random.insideUnitCircle.x * 1.5f), Random.insideUnitCircle.y * 1.5f);
                if (pos.x > 0.5f && polyNav2D.PointIsValid((Vector2)campBPos - pos))
                {
                    PoolSpawnMonsterWithEffect(prefab, (Vector2)campBPos - pos);
                    i++;
                }
            }
        }

        idxWave = Mathf.Min(idxWave + 1, WaveTotal);
        uiManager.UpdateGuiRoundProgress();
        if (idxWave == WaveTotal)
        {
            EventManager.TriggerEvent(EventID.GameState.LAST_WAVE, null);
        }
    }

    /// <summary>
    /// Adds goldPerSecond while the gold is under the cap, without passing it, unless mission type
    /// 10 holds gold over time back.
    /// </summary>
    public void IncreaseGold()
    {
        if (GetMissionStatus(10) && GameStatic.CurrentGold < GameStatic.Gold)
        {
            GameStatic.CurrentGold = Mathf.Min(GameStatic.CurrentGold + goldPerSecond, GameStatic.Gold);
        }
    }

    #region Missions
    /// <summary>
    /// A mission type locks its action while it runs; the action is allowed again once unlocked.
    /// </summary>
    public bool GetMissionStatus(int key)
    {
        return !lockedMissions.Contains(key);
    }

    /// <summary>
    /// Mission10..Mission62 hold the missions of stage indexes 9..61, one instance per battle.
    /// </summary>
    public BaseMission GetMissionType(int stage)
    {
        BaseMission mission;
        if (!missions.TryGetValue(stage, out mission))
        {
            mission = (BaseMission)System.Activator.CreateInstance(System.Type.GetType("Mission" + (stage + 1)));
            missions.Add(stage, mission);
        }
        return mission;
    }

    public void LockMission(int type)
    {
        if (!lockedMissions.Contains(type))
        {
            lockedMissions.Add(type);
        }
    }

    public void UnlockMission(int type)
    {
        lockedMissions.Remove(type);
    }

    public void UpdateMissionPack1()
    {
        GetMissionType((int)GameStatic.curStageNum).Package1.UpdateMission();
    }

    public void UpdateMissionPack2()
    {
        foreach (BaseMissionType mission in GetMissionType((int)GameStatic.curStageNum).Package2)
        {
            mission.UpdateMission();
        }
    }
    #endregion

    #region Units
    public void AddToMonsterContainer(GameObject go)
    {
        listCampB.Add(go);
    }

    public void AddToSoldierContainer(GameObject go)
    {
        listCampA.Add(go);
    }

    public void PoolSpawnMonster(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        GameObject go = PoolManager.instance.ReuseObject(prefab, new Vector3(position.x, position.y, position.y), rotation);
        go.GetComponent<MonsterBase>().gameManager = this;
        AddToMonsterContainer(go);
    }

    public void PoolSpawnMonsterWithEffect(GameObject prefab, Vector3 position)
    {
        PoolManager.instance.ReuseObject(soldierSpawnEffect, new Vector3(position.x, position.y, position.y), Quaternion.identity);
        PoolSpawnMonster(prefab, position, Quaternion.identity);
    }

    public GameObject PoolSpawnSoldier(GameObject prefab, Vector3 position, Quaternion rotation, SoldierBase owner)
    {
        GameObject go = PoolManager.instance.ReuseObject(prefab, position, rotation);
        go.GetComponent<SoldierBase>().gameManager = this;
        AddToSoldierContainer(go);
        return go;
    }

    /// <summary>
    /// A summoned soldier appears at a free point in front of camp A.
    /// </summary>
    public void PoolSpawnSoldierWithEffect(GameObject prefab)
    {
        while (true)
        {
            Vector2 pos = Random.insideUnitCircle * 1.5f;
            Vector2 soldierPosition = (Vector2)campAPos + pos;
            if (pos.x > 0.5f && polyNav2D.PointIsValid(soldierPosition))
            {
                Vector3 position = new Vector3(soldierPosition.x, soldierPosition.y, soldierPosition.y);
                PoolManager.instance.ReuseObject(soldierSpawnEffect, position, Quaternion.identity);
                PoolSpawnSoldier(prefab, position, Quaternion.identity, null);
                return;
            }
        }
    }

    /// <summary>
    /// A new, unpooled unit on the given side; the caller runs its reuse set-up.
    /// </summary>
    public GameObject SpawnSoldier(GameObject prefab, Vector3 position, Quaternion rotation, bool isEnemy)
    {
        GameObject go = Instantiate(prefab, position, rotation);
        go.GetComponent<SoldierController>().isEnemy = isEnemy;
        go.GetComponent<SoldierBase>().gameManager = this;
        if (isEnemy)
        {
            listPVPEnemy.Add(go);
        }
        else
        {
            AddToSoldierContainer(go);
        }
        return go;
    }

    /// <summary>
    /// Three monsters of this stage's waves appear around the boss.
    /// </summary>
    public void BossSpawnThreeMonster(Vector3 position)
    {
        for (int i = 0; i < 3;)
        {
            Vector2 pos = (Vector2)position + Random.insideUnitCircle;
            if (polyNav2D.PointIsValid(pos))
            {
                List<WaveItem> wave = levelItemBase.enemies[Random.Range(0, WaveTotal)].waveGroup;
                PoolSpawnMonsterWithEffect(Resources.Load<GameObject>("npc/monster/" + wave[Random.Range(0, wave.Count)].id), pos);
                i++;
            }
        }
    }

    public GameObject FindClosestSoldier(GameObject self)
    {
        return FindClosest(self, listCampA, float.MaxValue);
    }

    /// <summary>
    /// The nearest unit of the other side within range, in PVP the opponent's units for the
    /// player's side and the player's units, not camp A or tower A, for the opponent's; null when
    /// none is.
    /// </summary>
    public GameObject FindClosestEnemyWithRange(GameObject self, float range, bool isEnemy)
    {
        return FindClosest(self, isEnemy ? listCampA.FindAll(g => !GameStatic.isPVPMode || !g.GetComponent<SoldierBase>().isTower)
            : GameStatic.isPVPMode ? listPVPEnemy : listCampB, range);
    }

    private GameObject FindClosest(GameObject self, List<GameObject> list, float range)
    {
        GameObject closest = null;
        float min = range;
        foreach (GameObject go in list)
        {
            float distance = Vector2.Distance(self.transform.position, go.transform.position);
            if (distance <= min)
            {
                min = distance;
                closest = go;
            }
        }
        return closest;
    }
    #endregion

    #region Effects and texts
    public GameObject addArmorBreakingEffect(Vector3 position)
    {
        return PoolManager.instance.ReuseObject(armorBreakingEffect, position, Quaternion.identity);
    }

    public GameObject addDamageEffect(Vector3 position, Transform parent)
    {
        return AddChildEffect(damageEffect, position, parent);
    }

    public GameObject addDeffEffect(Vector2 position, Transform parent)
    {
        return AddChildEffect(deffEffect, position, parent);
    }

    public GameObject addSlowEffect(Transform parent)
    {
        return AddChildEffect(slowEffect, Vector3.zero, parent);
    }

    public GameObject addStunEffect(Vector3 position, Transform parent)
    {
        return AddChildEffect(stunEffect, position, parent);
    }

    /// <summary>
    /// The effect follows the unit, placed at localPosition under it.
    /// </summary>
    private GameObject AddChildEffect(GameObject prefab, Vector3 localPosition, Transform parent)
    {
        GameObject go = PoolManager.instance.ReuseObject(prefab, parent.TransformPoint(localPosition), Quaternion.identity);
        go.transform.SetParent(parent);
        return go;
    }

    public void addExplosive(Vector3 position)
    {
        PoolManager.instance.ReuseObject(explosiveEffect, position, Quaternion.identity);
    }

    /// <summary>
    /// The blood splash is put back after half a second.
    /// </summary>
    public void AddBloodEffect(Vector2 position)
    {
        IReusable blood = PoolManager.instance.ReuseObject(bloodEffect, position, Quaternion.identity).GetComponent<IReusable>();
        StartCoroutine(CoroutineUtils.WaitSeconds(0.5f, blood.Destroy));
    }

    public void AddEffectCamp(Vector3 position)
    {
        PoolManager.instance.ReuseObject(campEffect, position, Quaternion.identity);
    }

    public void AddGoldRewardEffect(Vector3 position)
    {
        PoolManager.instance.ReuseObject(goldRewardEffect, position, Quaternion.identity);
    }

    /// <summary>
    /// A killed monster leaves a heap of gold one time in four and a diamond one time in fifty.
    /// </summary>
    public void AddHeapOfGoldDiamond(Vector3 position)
    {
        int drop = RandomUtils.Choose(73f, 25f, 2f);
        if (drop == 1)
        {
            PoolManager.instance.ReuseObject(heapOfGold, position, Quaternion.identity).GetComponent<HeapOfGold>().SetGoldToText(Random.Range(10, 31));
        }
        else if (drop == 2)
        {
            PoolManager.instance.ReuseObject(heapOfDiamond, position, Quaternion.identity).GetComponent<HeapOfDiamond>().SetGoldToText(1);
        }
    }

    public void AddHitText(Vector2 position, Transform parent)
    {
        GameObject go = PoolManager.instance.ReuseObject(hitText, position, Quaternion.identity);
        go.transform.SetParent(parent);
        go.GetComponent<UIHitText>().Init();
    }

    public void CreateTextHP(Vector2 position, int value)
    {
        PoolManager.instance.ReuseObject(textHP, position, Quaternion.identity).GetComponent<TextHP>().SetTextHP(value);
    }
    #endregion
}

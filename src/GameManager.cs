using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; private set; }

    public UIManager uiManager;
    public GameObject SceneTranstion;
    public GameObject[] soldierResources;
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
    protected bool _isStart;

    public virtual void Awake()
    {
        Instance = this;
    }

    public virtual void OnEnable()
    {
    }

    public virtual void OnDisable()
    {
    }

    public virtual IEnumerator Start()
    {
        yield break;
    }

    public virtual void OnGameStart(EventParam param)
    {
    }

    public virtual void SpawnPlayer(bool isEnemy)
    {
    }

    public virtual void SpawnUnit()
    {
    }

    public void IncreaseGold()
    {
    }

    public bool GetMissionStatus(int key)
    {
        return true;
    }

    public BaseMission GetMissionType(int stage)
    {
        return null;
    }

    public void LockMission(int type)
    {
    }

    public void UnlockMission(int type)
    {
    }

    public void UpdateMissionPack1()
    {
    }

    public void UpdateMissionPack2()
    {
    }

    public void AddToMonsterContainer(GameObject go)
    {
    }

    public void AddToSoldierContainer(GameObject go)
    {
    }

    public void PoolSpawnMonster(GameObject prefab, Vector3 position, Quaternion rotation)
    {
    }

    public void PoolSpawnMonsterWithEffect(GameObject prefab, Vector3 position)
    {
    }

    public GameObject PoolSpawnSoldier(GameObject prefab, Vector3 position, Quaternion rotation, SoldierBase owner)
    {
        return null;
    }

    public void PoolSpawnSoldierWithEffect(GameObject prefab)
    {
    }

    public GameObject SpawnSoldier(GameObject prefab, Vector3 position, Quaternion rotation, bool isEnemy)
    {
        return null;
    }

    public void BossSpawnThreeMonster(Vector3 position)
    {
    }

    public GameObject FindClosesSoldier(GameObject self)
    {
        return null;
    }

    public GameObject FindClosesEnemyWithRange(GameObject self, float range, bool isEnemy)
    {
        return null;
    }

    public GameObject addArmorBreakingEffect(Vector3 position)
    {
        return null;
    }

    public GameObject addDamageEffect(Vector3 position, Transform parent)
    {
        return null;
    }

    public GameObject addDeffEffect(Vector2 position, Transform parent)
    {
        return null;
    }

    public GameObject addSlowEffect(Transform parent)
    {
        return null;
    }

    public GameObject addStunEffect(Vector3 position, Transform parent)
    {
        return null;
    }

    public void addExplosive(Vector3 position)
    {
    }

    public void AddBloodEffect(Vector2 position)
    {
    }

    public void AddEffectCamp(Vector3 position)
    {
    }

    public void AddGoldRewardEffect(Vector3 position)
    {
    }

    public void AddHeapOfGoldDiamond(Vector3 position)
    {
    }

    public void AddHitText(Vector2 position, Transform parent)
    {
    }

    public void CreateTextHP(Vector2 position, int value)
    {
    }
}

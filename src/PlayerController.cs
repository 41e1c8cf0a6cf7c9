using System.Collections.Generic;
using UnityEngine;

public class PlayerController : SoldierBase
{
    public enum State
    {
        None,
        Standing,
        Chasing,
        Attacking
    }

    public EnumID.PlayerID selfID;
    public State currentState;
    public PVPController _pvpController;
    public SoldierBase _soldierBase;
    public MonsterBase monsterBase;
    public Animator animator;
    public PolyNavAgent navAgent;
    public Transform centerPivot;
    public GameObject target;
    public Vector2 goal;
    public int typeTarget;
    public LayerMask layerMask;
    public LayerMask targetLayerMask;
    public SkillItemBase[] skillable;
    public List<GameObject> summoners = new List<GameObject>();
    public int atk;
    public int atkMin;
    public int atkMax;
    public int def;
    public float atkRange;
    public float atkSpeed;
    public float lookRange;
    public float moveSpeed;
    public float hp;
    public float CurrentHp;
    public float verticalDistanceBetweenRays;
    public int levelPVP;
    public bool isEnemy;
    public bool isFacing;
    public bool isAnimationRunning;

    protected virtual void Update()
    {
    }

    public virtual void TargetFinding()
    {
    }

    public void TargetableObject(GameObject target)
    {
    }

    public bool RaycastChecking()
    {
        return false;
    }

    public void IncreaseDefense()
    {
    }

    public void Dead()
    {
    }
}

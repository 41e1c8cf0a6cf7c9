using UnityEngine;

public class SoldierController : SoldierBase
{
    public enum State
    {
        None,
        Standing,
        Chasing,
        Attacking
    }

    public EnumID.SoldierID selfID;
    public State currentState;
    public LayerMask selfLayerMask;
    public string selfTag;
    public string _nameLayerMask;
    public PVPController _pvpController;
    public SoldierBase _soldierBase;
    public MonsterBase monsterBase;
    public Animator animator;
    public BoxCollider2D boxCollider;
    public PolyNavAgent navAgent;
    public GameObject target;
    public Vector2 goal;
    public int typeTarget;
    public int atkMin;
    public int atkMax;
    public int armor;
    public float hp;
    public float currentHp;
    public int levelPVP;
    public bool isEnemy;
    public bool isFacing;
    public bool isGodFire;
    public bool isAnimationRunning;

    public bool hasTarget
    {
        get { return target != null; }
    }

    public virtual void TargetFinding()
    {
    }

    public virtual void SetUpTagPVP()
    {
    }

    public virtual void Dead()
    {
    }

    protected virtual void EventDeadComplete(int hasPool)
    {
    }

    public void FindNewTarget()
    {
    }

    public void ResetAllEffect()
    {
    }
}

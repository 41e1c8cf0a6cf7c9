using UnityEngine;

public abstract class BaseMissionType
{
    public int type;
    protected string shortDescription;
    protected string longDescription;
    protected bool hasCompleted;
    protected int[] arrIDHero;
    protected int[] arrSkill;
    protected int ratioGold;
    protected int lvlSoldier;
    protected MissionTypeBegin mBegin;
    protected MissionTypeBody mBody;
    protected MissionTypeEnd mEnd;

    public string ShortDescription
    {
        get { return shortDescription; }
    }

    public string LongDescription
    {
        get { return longDescription; }
    }

    public bool HasComplete
    {
        get { return hasCompleted; }
    }

    public int[] IDHeroArray
    {
        get { return arrIDHero; }
    }

    public int[] SkillHeroArray
    {
        get { return arrSkill; }
    }

    public int RatioGold
    {
        get { return ratioGold; }
    }

    public virtual void Init()
    {
    }

    public virtual void CreateBeginUI(Transform parent)
    {
    }

    public virtual void CreateBodyUI(Transform parent)
    {
    }

    public virtual void CreateEndUI(Transform parent)
    {
    }

    public virtual void UpdateMission()
    {
    }

    public virtual float Progress()
    {
        return 0f;
    }
}

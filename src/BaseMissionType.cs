using UnityEngine;

/// <summary>
/// One challenge of a stage's mission package. Init applies its rule when the briefing opens,
/// UpdateMission follows it each frame of the battle and HasComplete is read when the battle is
/// won. Its rows come from the prefabs in Resources/ui/mission: the briefing and result rows under
/// Dialog_Mission, the progress row under GameManager.bodyMissions.
/// </summary>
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

    public int LvlSoldier
    {
        get { return lvlSoldier; }
    }

    public abstract void Init();

    public virtual void CreateBeginUI(Transform parent)
    {
        mBegin = CreateUI<MissionTypeBegin>("ui/mission/MissionTypeBegin", parent);
    }

    public virtual void CreateBodyUI(Transform parent)
    {
        mBody = CreateUI<MissionTypeBody>("ui/mission/MissionTypeBody", parent);
    }

    public virtual void CreateEndUI(Transform parent)
    {
        mEnd = CreateUI<MissionTypeEnd>("ui/mission/MissionTypeEnd", parent);
    }

    public virtual void UpdateMission()
    {
    }

    /// <summary>
    /// The share of the challenge shown on the progress row, 0 to 1.
    /// </summary>
    public virtual float Progress()
    {
        return 0f;
    }

    private static T CreateUI<T>(string path, Transform parent) where T : Component
    {
        return Object.Instantiate(Resources.Load<GameObject>(path), parent).GetComponent<T>();
    }
}

/*
 * Defines a mission whose Init only asks GameManager to lock its type, adds an empty body entry
 * and marks the mission met at once. No per-frame check is overridden here.
 */
using UnityEngine;

internal class MissionType13 : BaseMissionType
{
    public MissionType13()
    {
        type = 13;
        shortDescription = string.Empty;
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
            longDescription = "Tiêu diệt quái không được cộng vàng nữa!";
        else
            longDescription = "Can't get gold when killing enemy";
    }
    public override void Init()
    {
        GameManager.Instance.LockMission(type);
        CreateBodyUI(GameManager.Instance.bodyMissions);
        // Marked met on Init because this class never tests the condition, so the end UI shows the
        // flag as set here.
        hasCompleted = true;
    }

    public override void CreateBeginUI(Transform parent)
    {
        base.CreateBeginUI(parent);
        mBegin.SetStringToText(ShortDescription, LongDescription);
    }

    public override void CreateBodyUI(Transform parent)
    {
        base.CreateBodyUI(parent);
    }

    public override void CreateEndUI(Transform parent)
    {
        base.CreateEndUI(parent);
        mEnd.SetStringToText(ShortDescription, LongDescription);
        mEnd.SetResult(hasCompleted);
    }
}

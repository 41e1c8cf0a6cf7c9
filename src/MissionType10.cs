/*
 * Defines a mission that asks GameManager to lock its own type on Init, adds an empty body entry
 * and is marked met right away. It has no UpdateMission override of its own.
 */
using UnityEngine;

internal class MissionType10 : BaseMissionType
{
    public MissionType10()
    {
        type = 10;
        shortDescription = string.Empty;
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
            longDescription = "Vàng sẽ không tự động tăng";
        else
            longDescription = "Can not get gold over time";
    }
    public override void Init()
    {
        GameManager.Instance.LockMission(type);
        CreateBodyUI(GameManager.Instance.bodyMissions);
        // Set here because nothing in this class tests the condition later.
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

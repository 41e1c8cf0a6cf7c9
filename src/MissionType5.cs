/*
 * Checks castle health against a percentage of its HP. Init builds the body and computes the
 * threshold. Every UpdateMission then sets the met flag from whether current HP is at or above
 * that threshold, so the flag can switch back and forth until the end UI reads it.
 */
using UnityEngine;

internal class MissionType5 : BaseMissionType
{
    float _percent;
    float _value;

    public MissionType5(float percent)
    {
        type = 5;
        _percent = percent;
        shortDescription = _percent + "%";

        if (Application.systemLanguage == SystemLanguage.Vietnamese)
            longDescription = "Thành còn " + _percent + "% máu sau khi kết thúc trận chiến";
        else
            longDescription = "Keep your castle more than " + _percent + "%";
    }

    public override void Init()
    {
        CreateBodyUI(GameManager.Instance.bodyMissions);
        // Example: 1000 HP and 30 percent give a threshold of 300.
        _value = GameStatic.HpCampA*(_percent/100);
    }

    public override void CreateBeginUI(Transform parent)
    {
        base.CreateBeginUI(parent);
        mBegin.SetStringToText(ShortDescription, LongDescription);
    }

    public override void CreateBodyUI(Transform parent)
    {
        base.CreateBodyUI(parent);
        mBody.SetStringToText(ShortDescription);
    }

    public override void CreateEndUI(Transform parent)
    {
        base.CreateEndUI(parent);
        mEnd.SetStringToText(ShortDescription, LongDescription);
        mEnd.SetResult(hasCompleted);
    }

    public override void UpdateMission()
    {
        if (GameStatic.CurrentHpCampA < _value)
        {
            // Falling below the threshold also asks GameManager to lock this type, and it does so
            // on every frame spent below.
            GameManager.Instance.LockMission(type);
            hasCompleted = false;
        }
        else hasCompleted = true;
    }
}

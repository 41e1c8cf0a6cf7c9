/*
 * Locks this mission's type through GameManager on Init and counts frame time in UpdateMission
 * until the duration is reached. At that point it unlocks the type and marks the mission met. The
 * body shows a bar driven by Progress, which falls from 1 to 0 as time runs out.
 */
using UnityEngine;

internal class MissionType11 : BaseMissionType
{
    private float _duration;
    private float _value;

    public MissionType11(float duration)
    {
        type = 11;
        _duration = duration;
        shortDescription = string.Empty;
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
            longDescription = "Không gọi được lính đánh thuê trong " + _duration + " giây";
        else
            longDescription = "Can not call your soldiers in " + _duration + " seconds";
    }
    public override void Init()
    {
        GameManager.Instance.LockMission(type);
        CreateBodyUI(GameManager.Instance.bodyMissions);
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

    public override float Progress()
    {
        // Counts down: 15 of 60 seconds elapsed gives 1 - 0.25 = 0.75.
        return 1 - _value/_duration;
    }

    public override void UpdateMission()
    {
        if (_value < _duration)
        {
            _value += Time.deltaTime;
            if (mBody != null)
                mBody.UpdateProgress(Progress());
        }
        else
        {
            // Clamped so Progress ends at 0. The else branch runs on each later call, so the
            // complete mark and the unlock are issued again every frame.
            _value = _duration;
            mBody.ActiveComplete(true);
            hasCompleted = true;
            GameManager.Instance.UnlockMission(type);
        }
    }
}

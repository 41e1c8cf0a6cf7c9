/*
 * Locks this mission's type through GameManager on Init, then adds up frame time until the
 * duration passes. At that point it shows the body as complete, marks the mission met and unlocks
 * the type. Progress feeds the body bar and rises from 0 to 1.
 */
using UnityEngine;

internal class MissionType12 : BaseMissionType
{
    private float _duration;
    private float _value;

    public MissionType12(float duration)
    {
        type = 12;
        _duration = duration;
        shortDescription = string.Empty;
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
            longDescription = _duration + "s không được sử dụng kỹ năng";
        else
            longDescription = "Can not use skill in " + _duration + " seconds";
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
        // Rises with time: 15 of 60 seconds gives 0.25. This runs the opposite way to the
        // countdown bars used by mission types 11, 4, 6 and 7.
        return _value / _duration;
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
            // Clamping keeps Progress at exactly 1 after the last frame overshoots.
            _value = _duration;
            mBody.ActiveComplete(true);
            hasCompleted = true;
            GameManager.Instance.UnlockMission(type);
        }
    }
}

/*
 * Locks this mission's type through GameManager on Init and adds up frame time in UpdateMission.
 * Once the duration passes, it marks the body complete, sets the mission as met and unlocks the
 * type. The body bar follows Progress, which rises from 0 to 1.
 */
using UnityEngine;

internal class MissionType14 : BaseMissionType
{
    private float _duration;
    private float _value;

    public MissionType14(float duration)
    {
        type = 14;
        _duration = duration;
        shortDescription = string.Empty;
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
            longDescription = "Không thể sử dụng kỹ năng của thành trong " + _duration + "s";
        else
            longDescription = "Can't use skill map in " + _duration + " seconds";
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
        // Example: 10 of 40 seconds gives 0.25, so the bar fills as the lock runs down.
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
            // Clamped so the bar rests at 1. The else branch runs on each later call, so
            // completion and the unlock repeat every frame.
            _value = _duration;
            mBody.ActiveComplete(true);
            hasCompleted = true;
            GameManager.Instance.UnlockMission(type);
        }
    }
}

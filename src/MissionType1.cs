/*
 * Times a lock on this mission's type. Init asks GameManager to lock the type and builds the body
 * UI. Each UpdateMission then adds the frame time until the duration is reached, and at that point
 * it unlocks the type and marks the mission met. The body counts down the remaining seconds, and
 * the end screen shows whatever seconds were left when it was built.
 */
using UnityEngine;

internal class MissionType1 : BaseMissionType
{
    float _duration;
    float _value;

    public MissionType1(float duration)
    {
        type = 1;
        _duration = duration;
        shortDescription = _duration + "s";

        if (Application.systemLanguage == SystemLanguage.Vietnamese)
            longDescription = "Không thể nâng cấp nhà trong " + _duration + "s đầu tiên";
        else
            longDescription = "Can't upgrade castle in " + _duration + " seconds";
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
        mBody.SetStringToText(_duration + "s");
    }

    public override void CreateEndUI(Transform parent)
    {
        base.CreateEndUI(parent);
        mEnd.SetStringToText(Mathf.RoundToInt(_duration - _value) + "s", LongDescription);
        mEnd.SetResult(hasCompleted);
    }

    public override float Progress()
    {
        // Rises from 0 toward 1 as time passes; 5 of 20 seconds gives 0.25.
        return _value / _duration;
    }

    public override void UpdateMission()
    {
        if (_value < _duration)
        {
            _value += Time.deltaTime;
            if (mBody != null)
                mBody.SetStringToText(Mathf.RoundToInt(_duration - _value) + "s");
        }
        else
        {
            // Clamps the counter so the remaining time reads 0s. This branch also runs on every
            // later call.
            _value = _duration;
            mBody.ActiveComplete(true);
            GameManager.Instance.UnlockMission(type);
            hasCompleted = true;
        }
    }
}

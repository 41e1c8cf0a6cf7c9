/*
 * Runs a countdown mission. The constructor sets the duration and both texts, and Init locks
 * mission type 2 in GameManager and builds the progress widget. UpdateMission is called each frame
 * and adds the frame time until the duration is reached. Then the widget shows completion,
 * GameManager unlocks the type and hasCompleted turns true, and CreateEndUI reports the seconds
 * that were left.
 */
using UnityEngine;

/// <summary>
/// Protect-the-tower mission: locks its type at Init, so a hit on tower A loses the battle, and
/// unlocks it once the countdown runs out, which is also what completes it.
/// </summary>
internal class MissionType2 : BaseMissionType
{
    float _duration;
    float _value;

    public MissionType2(float duration)
    {
        type = 2;
        _duration = duration;
        // Shown as "30s" for a duration of 30.
        shortDescription = _duration + "s";

        // The Vietnamese text is used only when the device language is Vietnamese; every other
        // language gets the English one.
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
            longDescription = "Không để trụ bị tấn công trong " + _duration + " giây";
        else
            longDescription = "Don't let your tower be attacked in " + _duration + " seconds";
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
        // Seconds left, rounded: with 30 s and 12.4 s elapsed this shows 18s, and 0s once
        // completed.
        mEnd.SetStringToText(Mathf.RoundToInt(_duration - _value) + "s", LongDescription);
        mEnd.SetResult(hasCompleted);
    }

    public override float Progress()
    {
        // Runs from 0 to 1, since UpdateMission caps _value at _duration.
        return _value / _duration;
    }

    public override void UpdateMission()
    {
        if (_value < _duration)
        {
            _value += Time.deltaTime;
            if (mBody != null)
            {
                mBody.SetStringToText(Mathf.RoundToInt(_duration - _value) + "s");
                mBody.UpdateProgress(Progress());
            }
        }
        else
        {
            _value = _duration;
            mBody.ActiveComplete(true);
            GameManager.Instance.UnlockMission(type);
            hasCompleted = true;
        }
    }
}

/*
 * Compares current gold against a target within a time limit. While the limit hasn't passed and
 * the mission isn't met, each UpdateMission adds the frame time, reads GameStatic.CurrentGold and
 * refreshes the body, then CheckComplete decides. Once the mission is met or time is out, the else
 * branch pins time at the limit and rechecks every frame.
 */
using UnityEngine;

internal class MissionType7 : BaseMissionType
{

    float _duration;
    int _gold;
    int _value;

    float _elapsedTime;

    public MissionType7(int gold, float duration)
    {
        type = 7;
        _duration = duration;
        _gold = gold;
        // A blank line sits between the gold count and the remaining seconds.
        shortDescription = "0/"+ _gold + "\r\n\r\n"+ _duration + "s";

        if (Application.systemLanguage == SystemLanguage.Vietnamese)
            longDescription = "Kiếm được " + _gold + " vàng trong thời gian " + _duration + " giây";
        else
            longDescription = "Earn " + _gold + " gold in " + _duration + " seconds";
    }

    public override void Init()
    {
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
        mBody.SetStringToText(ShortDescription);
    }

    public override void CreateEndUI(Transform parent)
    {
        base.CreateEndUI(parent);
        mEnd.SetStringToText(ShortDescription, LongDescription);
        mEnd.SetResult(hasCompleted);
    }

    public override float Progress()
    {
        return 1 - _elapsedTime / _duration;
    }

    public override void UpdateMission()
    {
        if (_elapsedTime < _duration && !hasCompleted)
        {
            _elapsedTime += Time.deltaTime;
            // Reads the current total rather than a difference from a baseline, so gold already
            // held at the start counts.
            _value = GameStatic.CurrentGold;
            if (mBody != null)
            {
                mBody.SetStringToText(_value + "/"+_gold + "\r\n\r\n" + Mathf.RoundToInt(_duration - _elapsedTime) + "s");
                mBody.UpdateProgress(Progress());
            }
            CheckComplete();
        }
        else
        {
            _elapsedTime = _duration;
            CheckComplete();
        }
    }

    void CheckComplete()
    {
        // Example: with a target of 500, 520 gold at 25 of 60 seconds meets it. 300 gold when time
        // runs out shows failure, and _value is not read again after that point.
        if (_value >= _gold)
        {
            mBody.ActiveComplete(true);
            hasCompleted = true;
        }
        else if (_elapsedTime >= _duration)
        {
            mBody.ActiveComplete(false);
        }
    }
}

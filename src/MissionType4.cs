/*
 * Tracks enemies killed within a time limit. Init records the global kill counter as a baseline.
 * Each UpdateMission adds the frame time, works out the kills since then, and refreshes the body
 * text and countdown bar until the mission is met. CheckComplete marks the body complete once the
 * target is reached, or failed once time runs out short of it.
 */
using UnityEngine;

internal class MissionType4 : BaseMissionType
{
    private int _enemyKilled;
    private float _duration;
    private int _beginValue;
    private int _value;

    float _elapsedTime;

    public MissionType4(int enemyKilled, float duration)
    {
        type = 4;
        _enemyKilled = enemyKilled;
        _duration = duration;
        // A blank line separates the kill count from the remaining seconds in the body text.
        shortDescription = "0/" + _enemyKilled +
                           "\r\n\r\n" + _duration + "s";

        if (Application.systemLanguage == SystemLanguage.Vietnamese)
            longDescription = "Tiêu diệt " + _enemyKilled + " địch trong " + _duration + "s";
        else
            longDescription = "Kill " + _enemyKilled + " enemies in " + _duration + " seconds";
    }

    public override void Init()
    {
        _beginValue = GameStatic.TrackingEnemiesDestroyed;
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
        if (_elapsedTime < _duration)
        {
            _elapsedTime += Time.deltaTime;
            _value = GameStatic.TrackingEnemiesDestroyed - _beginValue;
            // After completion the text and bar stop updating, but time and kills are still
            // tracked.
            if (!hasCompleted)
            {
                if (mBody != null)
                {
                    mBody.SetStringToText(_value + "/" + _enemyKilled + "\r\n\r\n" +
                                          Mathf.RoundToInt(_duration - _elapsedTime) + "s");
                    mBody.UpdateProgress(Progress());
                }
            }
            CheckComplete();
        }
        else
        {
            // Clamped so CheckComplete sees time as up on every later call.
            _elapsedTime = _duration;
            CheckComplete();
        }
    }

    void CheckComplete()
    {
        // Example: with a target of 10, 10 kills at 40 of 60 seconds meets it, while 8 kills when
        // time reaches 60 shows failure.
        if (_value >= _enemyKilled)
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

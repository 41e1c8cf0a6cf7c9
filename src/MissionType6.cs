/*
 * Tracks enemy towers destroyed within a time limit. Init records the global tower counter as a
 * baseline. Each UpdateMission adds the frame time, takes towers destroyed since then and
 * refreshes the body text and countdown bar. CheckComplete marks the body complete when the target
 * is reached, or failed once time runs out short of it.
 */
using UnityEngine;

internal class MissionType6 : BaseMissionType
{
    private int _towerDestroyed;
    private float _duration;
    /// <summary>
    /// Tower counter read at Init; only towers destroyed afterwards count.
    /// </summary>
    private int _beginValue;
    private int _value;

    float _elapsedTime;

    public MissionType6(int towerDestroyed, float duration)
    {
        type = 6;
        _towerDestroyed = towerDestroyed;
        _duration = duration;
        shortDescription = "0/"+ _towerDestroyed;

        if (Application.systemLanguage == SystemLanguage.Vietnamese)
            longDescription = "Phá hủy " + _towerDestroyed + " tháp địch trong " + _duration + "s";
        else
            longDescription = "Destroy " + _towerDestroyed + " enemy tower in " + _duration + " seconds";
    }
    
    public override void Init()
    {
        _beginValue = GameStatic.TrackingTowerDestroyed;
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
            _value = GameStatic.TrackingTowerDestroyed - _beginValue;
            // Once the mission is met, the text and bar freeze while time and the count still
            // advance.
            if (!hasCompleted)
            {
                if (mBody != null)
                {
                    mBody.SetStringToText(_value + "/" + _towerDestroyed);
                    mBody.UpdateProgress(Progress());
                }
            }
            CheckComplete();
        }
        else
        {
            // Clamped so CheckComplete treats time as up on each later call.
            _elapsedTime = _duration;
            CheckComplete();
        }
    }

    void CheckComplete()
    {
        // Example: with a target of 3, a baseline of 1 and a counter of 4 at 20 of 30 seconds
        // meets it. A count of 2 at 30 seconds shows failure instead.
        if (_value >= _towerDestroyed)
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

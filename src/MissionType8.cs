/*
 * Counts kills made by soldiers since Init. Init stores the global soldier-kill counter as a
 * baseline and builds the body. Each UpdateMission shows kills since then as value/target until
 * the target is reached, then marks the body complete and the mission met.
 */
using UnityEngine;

internal class MissionType8 : BaseMissionType
{
    private int _enemyKilled;
    private int _value;
    private int _beginValue;

    public MissionType8(int enemyKilled)
    {
        type = 8;
        _enemyKilled = enemyKilled;
        // _value is 0 at construction, so this reads 0/target.
        shortDescription = _value + "/" + _enemyKilled;

        if (Application.systemLanguage == SystemLanguage.Vietnamese)
            longDescription = "Tiêu diệt " + _enemyKilled + " địch bằng Lính Đánh Thuê";
        else
            longDescription = "Kill " + _enemyKilled + " enemies with soldier";
    }

    public override void Init()
    {
        _beginValue = GameStatic.TrackingEnemiesDestroyedBySoldier;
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
        // Cast to float so that 3 of 10 gives 0.3 rather than the integer 0.
        return (float)_value / _enemyKilled;
    }

    public override void UpdateMission()
    {
        if (_value < _enemyKilled)
        {
            _value = GameStatic.TrackingEnemiesDestroyedBySoldier - _beginValue;
            if (mBody != null) mBody.SetStringToText(_value + "/" + _enemyKilled);
        }
        else
        {
            // Caps the count so Progress stays at 1 after an overshoot; for example, 12 of 10
            // becomes 10.
            _value = _enemyKilled;
            mBody.ActiveComplete(true);
            hasCompleted = true;
        }
    }
}

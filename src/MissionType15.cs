/*
 * Counts kills made by towers since Init. Init records the global tower-kill counter as a
 * baseline, and each UpdateMission takes the difference and shows it as value/target in the body.
 * Once the count reaches the target, the body is marked complete and the mission met.
 */
using UnityEngine;

internal class MissionType15 : BaseMissionType
{
    private int _enemyKilledByTower;
    private int _value;
    /// <summary>
    /// Tower-kill counter read at Init, so kills made before it do not count.
    /// </summary>
    private int _beginValue;

    public MissionType15(int enemyKilledByTower)
    {
        type = 15;
        _enemyKilledByTower = enemyKilledByTower;
        // _value is still 0 here, so this reads 0/target.
        shortDescription = _value + "/" + _enemyKilledByTower;

        if (Application.systemLanguage == SystemLanguage.Vietnamese)
            longDescription = "Tiêu diệt " + _enemyKilledByTower + " địch bằng trụ";
        else
            longDescription = "Kill " + _enemyKilledByTower + " enemy with tower";
    }

    public override void Init()
    {
        _beginValue = GameStatic.TrackingEnemiesDestroyedByTower;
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

    public override void UpdateMission()
    {
        // Example: baseline 12, counter 17 and target 5 give 5/5; the next call then takes the
        // else branch and completes.
        if (_value < _enemyKilledByTower)
        {
            _value = GameStatic.TrackingEnemiesDestroyedByTower - _beginValue;
            if (mBody != null) mBody.SetStringToText(_value + "/" + _enemyKilledByTower);
        }
        else
        {
            _value = _enemyKilledByTower;
            mBody.ActiveComplete(true);
            hasCompleted = true;
        }
    }
}

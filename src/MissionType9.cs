using UnityEngine;

/// <summary>
/// Destroy the enemy castle before the time limit; success read from the battle result flag.
/// </summary>
internal class MissionType9 : BaseMissionType
{
    private float _duration;
    private float _value;

    public MissionType9(float duration)
    {
        type = 9;
        _duration = duration;
        shortDescription = string.Empty;
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
            longDescription = "Trong " + _duration + "s phải phá hủy nhà của địch";
        else
            longDescription = "Destroy enemy castle in " + _duration + " seconds";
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
    }

    public override void CreateEndUI(Transform parent)
    {
        base.CreateEndUI(parent);
        mEnd.SetStringToText(ShortDescription, LongDescription);
        mEnd.SetResult(hasCompleted);
    }

    public override float Progress()
    {
        // Fraction of time remaining, 1 down to 0.
        return 1 - _value/_duration;
    }

    public override void UpdateMission()
    {
        if (_value < _duration)
        {
            _value += Time.deltaTime;
            if (mBody != null)
                mBody.UpdateProgress(Progress());
            // Checked every frame, including after the time ends, when a win no longer marks it
            // met.
            CheckComplete();
        }
        else
        {
            _value = _duration;
            CheckComplete();
        }
    }

    void CheckComplete()
    {
        // A result of 1 is taken as the win condition here; it counts only before the limit.
        if (GameStatic.IsWinOrLose == (int)WIN_LOSE_TYPE.win && _value < _duration)
        {
            mBody.ActiveComplete(true);
            hasCompleted = true;
        }
        else if (_value >= _duration)
        {
            // Shows failure; a win from here on no longer marks it met.
            mBody.ActiveComplete(false);
        }
    }
}

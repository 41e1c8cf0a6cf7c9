/*
 * Sets up a mission whose Init takes a percentage off the current gold once and marks the mission
 * met straight away. The Begin, Body and End UI each show the percentage, with Vietnamese or
 * English long text chosen by the system language.
 */
using UnityEngine;

internal class MissionType0 : BaseMissionType
{
    private float _percent;

    public MissionType0(float percent)
    {
        type = 0;
        _percent = percent;
        shortDescription = _percent + "%";
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
            longDescription = "Giảm " + _percent + "% tiền tối đa chứa được";
        else
            longDescription = "Decrease " + _percent + "% maximum gold in battle";
    }

    public override void Init()
    {
        // Dividing by 100 turns the percent into a fraction. Example: with 400 gold and 25, 400 *
        // 0.25 = 100 is rounded and subtracted, leaving 300.
        GameStatic.Gold -= Mathf.RoundToInt(GameStatic.Gold*(_percent/100));
        CreateBodyUI(GameManager.Instance.bodyMissions);
        hasCompleted = true;
    }

    public override void CreateBeginUI(Transform parent)
    {
        base.CreateBeginUI(parent);
        mBegin.SetStringToText(ShortDescription, LongDescription);
    }

    public override void CreateBodyUI(Transform parent)
    {
        base.CreateBodyUI(parent);
        mBody.SetStringToText((_percent).ToString() + '%');
    }

    public override void CreateEndUI(Transform parent)
    {
        base.CreateEndUI(parent);
        mEnd.SetStringToText(ShortDescription, LongDescription);
        mEnd.SetResult(hasCompleted);
    }
}

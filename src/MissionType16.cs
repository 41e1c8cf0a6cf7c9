/*
 * Builds a mission that stores a gold multiplier and a list of hero ids in inherited fields. On
 * Init it asks GameManager to lock its type and is marked met at once. It builds no body UI, and
 * its end UI shows only the long text.
 */
using System.Text;
using UnityEngine;

internal class MissionType16 : BaseMissionType
{
    public MissionType16(int ratioGold, int[] arrIDHero)
    {
        type = 16;
        this.ratioGold = ratioGold;
        this.arrIDHero = arrIDHero;
        var str = new StringBuilder();
        // Joins the ids with a localized "and": ids 2 and 5 give "2 and 5", while an empty array
        // leaves the list blank.
        for (var i = 0; i < arrIDHero.Length; i++)
        {
            if (i > 0)
            {
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                    str.Append(" và ");
                else
                    str.Append(" and ");
            }

            str.Append(arrIDHero[i]);
        }

        shortDescription = string.Empty;
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
            longDescription = "Tăng " + ratioGold + " lần vàng khi gọi lính đánh thuê cấp " + str;
        else
            longDescription = "Increase " + ratioGold + " times cost when call soldier level " + str;
    }

    public override void Init()
    {
        GameManager.Instance.LockMission(type);
        hasCompleted = true;
    }

    public override void CreateBeginUI(Transform parent)
    {
        base.CreateBeginUI(parent);
        mBegin.SetStringToText(ShortDescription, LongDescription);
    }
    
    public override void CreateEndUI(Transform parent)
    {
        base.CreateEndUI(parent);
        mEnd.SetStringToText(string.Empty, LongDescription);
        mEnd.SetResult(hasCompleted);
    }
}

/*
 * Builds a mission that stores the allowed hero ids in the inherited field and whose long text
 * names those soldiers. On Init it locks its type through GameManager and is marked met at once.
 */
using System.Text;
using UnityEngine;

internal class MissionType3 : BaseMissionType
{

	public MissionType3(int[] arrIDHeroUnlock)
	{
		type = 3;
		arrIDHero = arrIDHeroUnlock;
		var str = new StringBuilder();
		for (var i = 0; i < arrIDHeroUnlock.Length; i++)
		{
			if (i > 0)
			{
				if (Application.systemLanguage == SystemLanguage.Vietnamese)
					str.Append(" và ");
				else
					str.Append(" and ");
			}

			// Uses each soldier's Name from GameStatic.getSoldierPref, so every id has to resolve
			// to a soldier when this constructor runs.
			str.Append(GameStatic.getSoldierPref(arrIDHeroUnlock[i]).Name);
		}

		shortDescription = string.Empty;
		if (Application.systemLanguage == SystemLanguage.Vietnamese)
			longDescription = "Chỉ sử dụng được "+str;
		else
			longDescription = "Only used " + str;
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

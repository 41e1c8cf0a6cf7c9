/*
 * Restricts the hero to listed skills. The constructor stores the numbers in arrSkill and builds a
 * localized description from them. Init locks type 19 in GameManager and marks the mission
 * completed at once, and no body row is built.
 */
using UnityEngine;

class MissionType19 : BaseMissionType {
	
	public MissionType19(int[] arrSkill){
		type = 19;
		this.arrSkill = arrSkill;
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		for(int i = 0 ;i < arrSkill.Length; i++) {
			// The joiner goes before every number but the first, so {1,2} gives "1 and 2".
			if(i > 0) {
				if(Application.systemLanguage == SystemLanguage.Vietnamese) {
					sb.Append(" và ");	
				}
				else
					sb.Append(" and ");
			}
			sb.Append(arrSkill[i]);
		}
		shortDescription = string.Empty;
		if(Application.systemLanguage == SystemLanguage.Vietnamese) {
			longDescription = "Anh hùng chỉ sử dụng được kỹ năng "+sb.ToString();
		}
		else {
			longDescription = "Hero only use skill "+sb.ToString();
		}
	}
	
	public override void Init(){
		GameManager.Instance.LockMission(type);
		hasCompleted = true;
	}
	
	public override void CreateBeginUI(Transform parent) {
		base.CreateBeginUI(parent);
		mBegin.SetStringToText(ShortDescription, LongDescription);
	}
	
	public override void CreateEndUI(Transform parent) {
		base.CreateEndUI(parent);
		mEnd.SetStringToText(string.Empty, LongDescription);
		mEnd.SetResult(hasCompleted);
	}
}

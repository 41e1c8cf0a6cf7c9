/*
 * Sets a soldier level for the mission. The constructor stores it in lvlSoldier and builds a
 * localized description. Init locks type 20 in GameManager and marks the mission completed at
 * once.
 */
using UnityEngine;

class MissionType20 : BaseMissionType {
	
	public MissionType20(int level){
		type = 20;
		// Read by SoldierController while the mission holds.
		lvlSoldier = level;
		shortDescription = string.Empty;
		if(Application.systemLanguage == SystemLanguage.Vietnamese) {
			longDescription = "Nếu lính đánh thuê chưa đạt cấp "+ level +" sẽ tăng lên "+ level;
		}
		else {
			longDescription = "All soldider reach "+ level+ " level";
		}
	}
	
	/// <summary>
	/// No body row is built, so only the begin and end screens show this mission.
	/// </summary>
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

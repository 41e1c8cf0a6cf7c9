/*
 * Applies a hero recovery percentage for the mission. Init locks the type in GameManager, writes
 * the percent to PercentRecoverOfHero, builds the body row and marks the mission completed at
 * once, so the end screen reports success.
 */
using UnityEngine;

class MissionType18 : BaseMissionType {
	
	private float _percent;
	public MissionType18(float percent){
		type = 18;
		_percent = percent;
		// A percent of 50 prints as "50%", and the body row repeats that text.
		shortDescription = _percent + "%";
		if(Application.systemLanguage == SystemLanguage.Vietnamese) {
			longDescription = "Giảm "+_percent+"% lượng máu tự hồi phục của anh hùng";
		}
		else {
			longDescription = "Decrease "+_percent+"% regenerating health";
		}
	}
	
	public override void Init(){
		GameManager.Instance.LockMission(type);
		GameManager.Instance.PercentRecoverOfHero = _percent;
		CreateBodyUI(GameManager.Instance.bodyMissions);
		hasCompleted = true;
	}
	
	public override void CreateBeginUI(Transform parent) {
		base.CreateBeginUI(parent);
		mBegin.SetStringToText(ShortDescription, LongDescription);	
	}
	
	public override void CreateBodyUI(Transform parent){
		base.CreateBodyUI(parent);
		mBody.SetStringToText(_percent + "%");
	}
	
	public override void CreateEndUI(Transform parent) {
		base.CreateEndUI(parent);
		mEnd.SetStringToText(ShortDescription, LongDescription);
		mEnd.SetResult(hasCompleted);
	}
}

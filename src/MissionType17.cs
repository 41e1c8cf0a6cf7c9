/*
 * Tracks a hero kill target from a baseline. Init snapshots
 * GameStatic.TrackingEnemiesDestroyedByHero and builds the body row. Each UpdateMission turns the
 * counter's growth into _value and the "value/target" text. Once the target is met, it clamps
 * _value, shows completion and sets hasCompleted.
 */
using UnityEngine;

class MissionType17 : BaseMissionType {
	
	private int _enemyKilled;
	private int _value;
	private int _beginValue;
	public MissionType17(int enemyKilled){
		type = 17;
		_enemyKilled = enemyKilled;
		// Built while _value is still 0, so it reads "0/60" for a target of 60 and never changes.
		shortDescription = ""+_value +"/"+_enemyKilled;
		if(Application.systemLanguage == SystemLanguage.Vietnamese) {
			longDescription = "Anh hùng cần tiêu diệt "+_enemyKilled+" quái vật";
		}
		else {
			longDescription = "Hero must kill "+_enemyKilled+" enemies";
		}
	}
	
	public override void Init(){
		_beginValue = GameStatic.TrackingEnemiesDestroyedByHero;
		CreateBodyUI(GameManager.Instance.bodyMissions);
	}
	
	public override void CreateBeginUI(Transform parent) {
		base.CreateBeginUI(parent);
		mBegin.SetStringToText(ShortDescription, LongDescription);	
	}
	
	public override void CreateBodyUI(Transform parent){
		base.CreateBodyUI(parent);
		mBody.SetStringToText(ShortDescription);
	}
	
	public override void CreateEndUI(Transform parent) {
		base.CreateEndUI(parent);
		mEnd.SetStringToText(ShortDescription, LongDescription);
		mEnd.SetResult(hasCompleted);
	}
	
	public override float Progress ()
	{
		return (float)_value/_enemyKilled;
	}
	
	public override void UpdateMission() {
		if(_value < _enemyKilled) {
			// With a baseline of 100 and a target of 60, a counter of 161 gives 61: the text shows
			// "61/60" and Progress gives about 1.02. Only the next call clamps the value to 60 and
			// completes.
			_value = GameStatic.TrackingEnemiesDestroyedByHero - _beginValue;
			if(mBody != null) {
				mBody.SetStringToText(""+_value +"/"+_enemyKilled);
			}
		}
		else {
			_value = _enemyKilled;
			mBody.ActiveComplete(true);
			hasCompleted = true;
		}
	}
}

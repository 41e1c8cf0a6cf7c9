/*
 * Fills one daily-quest row from a BaseAchievementDaily and the owning Dialog_Achievement, then
 * keeps its claim button in step. SetAchievementInfo must run before OnClickEarnAchievement,
 * because the click uses the references it stores. The title and description come from
 * localization keys built from indexMission, not from the achievement itself.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
public class DailyAchievementItem : MonoBehaviour {
	[SerializeField] private Image img_icon_achievement;     
	[SerializeField] private Text txt_name_achievement;           
	[SerializeField] private Text txt_desc_achievement;   
	[SerializeField] private Image img_icon_reward;      
	[SerializeField] private Text txt_num_reward;       
	[SerializeField] private Image img_progress_reward; 
	[SerializeField] private Text txt_progress_reward;  
	[SerializeField] private Image img_button;  
	[SerializeField] private Text txt_button;  
	[SerializeField] private Sprite btnDisableSprite; 
	[SerializeField] private Sprite btnEnableSprite;
	public int indexMission;
	private Dialog_Achievement _dialogAchievement;
	private BaseAchievementDaily _achievement;

	public void SetAchievementInfo(Dialog_Achievement dialogAchievement, BaseAchievementDaily achievement)
	{
		_dialogAchievement = dialogAchievement;
		_achievement = achievement;

		img_icon_achievement.sprite = dialogAchievement.GetIconByName(achievement.Icon);
		img_icon_reward.sprite = dialogAchievement.GetRewardIconByName(achievement.IconReward);
		// Keys are built by appending indexMission, so an index of 3 gives dailyQuestTitle3.
		// indexMission must therefore be set before this call.
		txt_name_achievement.text  = ScriptLocalization.Get("dailyQuestTitle"+indexMission);
		txt_desc_achievement.text = ScriptLocalization.Get("dailyQuestDes"+indexMission);
		txt_num_reward.text = "X"+achievement.RewardValue;
		txt_progress_reward.text = achievement.ProgressText();
		img_progress_reward.fillAmount = achievement.Progress();

		SetButton();
	}

	private void SetButton()
	{
		// The button shows RECEIVE and the enabled sprite only when Locked() is true and Earned()
		// is false, the same test the click handler uses. When Locked() is false, only the sprite
		// changes and the text is left as it was.
		if (_achievement.Locked())
		{
			if (!_achievement.Earned())
			{
				txt_button.text = "RECEIVE";
				img_button.sprite = btnEnableSprite;
			}
			else
			{
				txt_button.text = "RECEIVED";
				img_button.sprite = btnDisableSprite;
			}
		}
		else
		{
			img_button.sprite = btnDisableSprite;
		}
	}

	public void OnClickEarnAchievement()
	{
		if (_achievement.Locked() && !_achievement.Earned())
		{
			_achievement.Reward();
			// After a claim, the entry at index 15 of the daily list is updated too, so that list
			// needs at least 16 entries.
			_dialogAchievement.GetDailyAchievement.GetDailyAchievements[15].Update();
			_dialogAchievement.GuiUnlockAchievement(_achievement.IconReward, _achievement.RewardValue);
			// Refreshing here turns the button to RECEIVED once Reward() has made Earned() true.
			SetButton();
			EventManager.TriggerEvent(EventID.Notification.Achievement,null);
		}
	}
}

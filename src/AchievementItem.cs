/*
 * Fills one achievement row in a list from a BaseAchievement and handles claiming its reward.
 * SetAchievementInfo stores the owning dialog and the achievement, which SetButton and
 * OnClickEarnAchievement later read, so it must run before a click is handled. A claim calls the
 * achievement's Reward, then the dialog's unlock display, then refreshes the button and raises a
 * notification event.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AchievementItem : MonoBehaviour
{
	[SerializeField] private Image img_icon_achievement;
	[SerializeField] private TextMeshProUGUI txt_name_achievement;
	[SerializeField] private TextMeshProUGUI txt_desc_achievement;
		
	[SerializeField] private Image img_icon_reward;
	[SerializeField] private TextMeshProUGUI txt_num_reward;
		
	[SerializeField] private Image img_progress_reward;
	[SerializeField] private TextMeshProUGUI txt_progress_reward;
		
	[SerializeField] private Image img_button;
		
	[SerializeField] private TextMeshProUGUI txt_button;
	[SerializeField] private Sprite btnDisableSprite;
	[SerializeField] private Sprite btnEnableSprite;

	public int indexMission;
	
	private Dialog_Achievement _dialogAchievement;
	private BaseAchievement _achievement;

	public void SetAchievementInfo(Dialog_Achievement dialogAchievement, BaseAchievement achievement)
	{
		_dialogAchievement = dialogAchievement;
		_achievement = achievement;
		
		img_icon_achievement.sprite = dialogAchievement.GetIconByName(achievement.Icon);
		img_icon_reward.sprite = dialogAchievement.GetRewardIconByName(achievement.IconReward);

		// Keys are one-based, so Id 0 reads "mainQuestTitle1" and "mainQuestDes1".
		txt_name_achievement.text = I2.Loc.ScriptLocalization.Get("mainQuestTitle" + (achievement.Id + 1));
		txt_desc_achievement.text = I2.Loc.ScriptLocalization.Get("mainQuestDes" + (achievement.Id + 1));
		
		txt_num_reward.text = "X" + achievement.RewardValue;
		txt_progress_reward.text = achievement.ProgressText();
		
		// Unity keeps Image.fillAmount between 0 and 1.
		img_progress_reward.fillAmount = achievement.Progress();
		SetButton();
	}

	private void SetButton()
	{
		// The button is enabled only when Locked is true and Earned is false, which is the same
		// test that guards OnClickEarnAchievement.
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
			// The button text is left as it was in this branch.
			img_button.sprite = btnDisableSprite;
		}
	}

	public void OnClickEarnAchievement()
	{
		if (_achievement.Locked() && !_achievement.Earned())
		{
			_achievement.Reward();
			
			_dialogAchievement.GuiUnlockAchievement(_achievement.IconReward, _achievement.RewardValue);
		
			// Re-reads both flags so the button shows the state after Reward.
			SetButton();			
			
			EventManager.TriggerEvent(EventID.Notification.Achievement, null);
		}
	}
}

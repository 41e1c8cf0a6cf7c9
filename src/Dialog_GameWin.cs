/*
 * Victory screen that records win counters and reports the score in Start, and on each enable
 * either prompts for a rating or shows an ad, then saves. SetStar unlocks the next stage, stores
 * the star level for the played mode and animates the stars. AnimationEnded re-enables the back
 * button, which Start disabled, and raises the map tutorials. The back button loads the map
 * through a loading prefab.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using static Constant;

public class Dialog_GameWin : MonoBehaviour {
	[SerializeField] UIManager uiManager;
	[SerializeField] GameObject dialogReward;
	[SerializeField] GameObject star_1;
	[SerializeField] GameObject star_2;
	[SerializeField] GameObject star_3;
	[SerializeField] Button btnBack;

	/// <summary>
	/// Assigned in Start, so SetStar must not run before Start.
	/// </summary>
	private StagePrefs stagePref;

	private void Start() {
		GameStatic.TrackingWined++;
		GameStatic.TrackingDailyWined++;

		stagePref = GameStatic.StagePrefs[(int)GameStatic.curStageNum];

		btnBack.interactable = false;

		Social.ReportScore(GameStatic.TrackingEnemiesDestroyed, "LEADERBOARD_ID", delegate (bool success) { 		});
	}

	private void OnEnable() {
		CheckAds();
	}

	private void CheckAds() {
		// A rating prompt wins on every fifth screen from stage 10 while rate is 0. Otherwise the
		// ad rule applies, so both never happen in one call.
		if (GameStatic.coutAds % 5 == 0 && GameStatic.curStageNum >= StageNum.STAGE10 && GameStatic.rate == 0) {
			UniRate.Instance.PromptIfNetworkAvailable();
		}
		else if (GameStatic.curStageNum >= StageNum.STAGE5 && GameStatic.vipExpire <= 0 && GameStatic.coutAds % 2 == 0) {
			AdsController.ShowAdFull();
		}

		GameStatic.coutAds++;
		DataManager.Instance.SaveGame();
	}

	public void SetStar() {
		stagePref.unlock = 1;

		// Needs a StagePrefs entry beyond the current stage, or indexing fails on the last stage.
		GameStatic.StagePrefs[(int)GameStatic.curStageNum + 1].unlock = 1;
		if (GameStatic.curStageMode == GameStatic.Mode.Normal) {
			stagePref.level = 1;
			OneStar();
			GameStatic.Star++;
			GameStatic.TrackingStarEarned++;
		}
		else if (GameStatic.curStageMode == GameStatic.Mode.Hard) {
			// Below stage 9, Hard only animates one star and sets no level or star count.
			if (GameStatic.curStageNum >= StageNum.STAGE9) {
				stagePref.level = 2;
				TwoStar();
				GameStatic.Star++;
				GameStatic.TrackingStarEarned++;
			}
			else {
				OneStar();
			}
		}
		else if (GameStatic.curStageMode == GameStatic.Mode.Impossible) {
			stagePref.level = 3;
			ThreeStar();
			GameStatic.Star++;
			GameStatic.TrackingStarEarned++;
		}
	}

	public void ShowDialogReward() {
		if (GameStatic.curStageNum >= StageNum.STAGE9) {
			dialogReward.SetActive(true);
		}
	}

	public void AnimationEnded() {
		btnBack.interactable = true;

		// Both tutorials get the back button's position, a 240 by 90 size and OnClickBackMap.
		GameManager.Instance.tutorials.GetTutorial((int)TutorialId.CLICK_BACK_HOME_MAP).Show(OnClickBackMap, btnBack.transform.position, new Vector2(240f, 90f));

		GameManager.Instance.tutorials.GetTutorial((int)TutorialId.CLICK_BACK_HOME_MAP_TOWER_DEFENSE).Show(OnClickBackMap, btnBack.transform.position, new Vector2(240f, 90f));
	}

	void OneStar() {
		star_1.SetActive(true);
		star_2.SetActive(false);
		star_3.SetActive(false);

		// From() grows the star from scale 0 to its set scale in 0.25 seconds.
		star_1.transform.DOScale(0f, 0.25f).From().SetEase(Ease.Linear);
	}

	void TwoStar() {
		star_1.SetActive(true);
		star_2.SetActive(true);
		star_3.SetActive(false);

		star_1.transform.DOScale(0f, 0.25f).From().SetEase(Ease.Linear);
		star_2.transform.DOScale(0f, 0.25f).From().SetEase(Ease.Linear);
	}

	void ThreeStar() {
		star_1.SetActive(true);
		star_2.SetActive(true);
		star_3.SetActive(true);

		star_1.transform.DOScale(0f, 0.25f).From().SetEase(Ease.Linear);
		star_2.transform.DOScale(0f, 0.25f).From().SetEase(Ease.Linear);
		star_3.transform.DOScale(0f, 0.25f).From().SetEase(Ease.Linear);
	}

	public void OnClickBackMap() {
		GameObject dialogLoadingPrefab = Resources.Load<GameObject>("ui/loading");
		GameObject loadingGO = Instantiate(dialogLoadingPrefab);
		loadingGO.GetComponent<Dialog_Loading>().PrepareLoad(1);
		loadingGO.GetComponent<Dialog_Loading>().DoLoadIn("map", null);
	}
}

/*
 * Game-over screen: Start counts a loss and reports the destroyed-enemies tally to the
 * leaderboard, while each enable may show an ad and saves. The back button opens the map through a
 * loading prefab.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Dialog_GameOver : MonoBehaviour {
	private void Start() {
		GameStatic.TrackingLosed++;

		Social.ReportScore(GameStatic.TrackingEnemiesDestroyed, "LEADERBOARD_ID", delegate (bool success) { 		});
	}

	private void OnEnable() {
		CheckAds();
	}

	private void CheckAds() {
		// Ads appear only from stage 5 on, for non-VIP players, on every other screen.
		if (GameStatic.curStageNum >= Constant.StageNum.STAGE5 && GameStatic.vipExpire <= 0 && GameStatic.coutAds % 2 == 0) {
			AdsController.ShowAdFull();
		}

		GameStatic.coutAds++;
		DataManager.Instance.SaveGame();
	}

	public void SetStar() {
	}

	public void AnimationEnded() {
	}

	public void OnClickBackMap() {
		GameObject dialogLoadingPrefab = Resources.Load<GameObject>("ui/loading");
		GameObject loadingGO = Instantiate(dialogLoadingPrefab);
		loadingGO.GetComponent<Dialog_Loading>().PrepareLoad(1);
		loadingGO.GetComponent<Dialog_Loading>().DoLoadIn("map", null);
	}
}

/*
 * Drives a boss-stage button on the map. At Start it reads the stage's saved unlock flag, star
 * requirement and cleared level from GameStatic. It then greys, hides or lights the icon, stars
 * and dots to match. The same checks set isUnlock and isNotStar, which OnClickBoss reads later to
 * choose between raising the click event and showing a toast.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnBoss : MonoBehaviour {

	public int idxBoss;

	[SerializeField]GameObject[] dots;
	[SerializeField]Image img_boss, star1, star2, star3;
	[SerializeField]Sprite spriteStar1, spriteStar2;
	[SerializeField]Transform pivot;
	/// <summary>
	/// Both flags stay false until Start runs, so an earlier click falls through to the "Stage
	/// locked" toast. isNotStar is set only when the stage is unlocked but the player's total stars
	/// fall short.
	/// </summary>
	bool isUnlock = false, isNotStar = false;

	void Start () {
		if(idxBoss == 0) {
			// For the first stage, tutorial 0 is shown at this button, and its callback performs
			// the same click a player would.
			SceneWidget.Instance.tutorials.GetTutorial(0).Show(delegate {
				OnClickBoss();
			}, transform.position, new Vector2(120f, 100f));
		}

		// Order matters here. A stage whose unlock flag is 0 is hidden outright, and the star
		// requirement is checked only for stages that are already unlocked.
		if(GameStatic.StagePrefs[idxBoss].unlock == 0) {
			isUnlock = false;
			SetStar(false);
			img_boss.color = new Color (0.5f, 0.5f, 0.5f);
			gameObject.SetActive(false);
			SetDots(false);
		}
		else if(GameStatic.Star < GameStatic.StagePrefs[idxBoss].starCondition) {
			isUnlock = false;
			isNotStar = true;
			SetStar(false);
			img_boss.color = new Color (0.5f, 0.5f, 0.5f);
			SetDots(false);
		}
		else {
			isUnlock = true;
			img_boss.color = new Color (1f, 1f, 1f);
			// A level of 0 means the stage is unlocked but has no stars yet, so the flag event
			// marks this pivot. Values outside 0 to 3 leave the stars and dots in their scene
			// state.
			switch(GameStatic.StagePrefs[idxBoss].level)	{
				case 0:
					SetStar(false);
					SetDots(false);
					EventManager.TriggerEvent(EventID.SceneWidget.OnFlag, pivot.position);
					break;
				case 1:
					SetStar(true, 1);
					SetDots(true);
					break;
				case 2:
					SetStar(true, 2);
					SetDots(true);
					break;
				case 3:
					SetStar(true, 3);
					SetDots(true);
					break;
			}
		}
	}

	public void OnClickBoss() {
		// Indices above 59 always answer "Coming soon", before any lock state is checked.
		if(idxBoss > 59) {
			Utils.ShowToast("Coming soon");
			return;
		}

		if(isUnlock) {
			SoundManager.Play("ButtonClickSFX");
			EventManager.TriggerEvent(EventID.SceneWidget.OnClickFlag, idxBoss);
		}
		else if(isNotStar) {
			Utils.ShowToast("Requirement " + GameStatic.StagePrefs[idxBoss].starCondition + " star to unlock this stage");
		}
		else {
			Utils.ShowToast("Stage locked!!!", 480, 50);
		}
	}

	void SetStar(bool isActive, int level = 0) {
		star1.gameObject.SetActive(isActive);
		star2.gameObject.SetActive(isActive);
		star3.gameObject.SetActive(isActive);
		if(isActive) {
			switch(level) {
				case 1:
					// spriteStar1 marks an earned star, since level 3 uses it for all three. For
					// one-star results, stages below index 9 show only the middle star, while
					// later stages show all three with only the first earned.
					if(idxBoss < 9) {
						star1.sprite = spriteStar2;
						star2.sprite = spriteStar1;
						star3.sprite = spriteStar2;
						star1.gameObject.SetActive(false);
						star2.gameObject.SetActive(true);
						star3.gameObject.SetActive(false);
					}
					else {
						star1.sprite = spriteStar1;
						star2.sprite = spriteStar2;
						star3.sprite = spriteStar2;
					}
					break;
				case 2:
					star1.sprite = spriteStar1;
					star2.sprite = spriteStar1;
					star3.sprite = spriteStar2;
					break;
				case 3:
					star1.sprite = spriteStar1;
					star2.sprite = spriteStar1;
					star3.sprite = spriteStar1;
					break;
			}
		}
	}

	void SetDots(bool status) {
		for(int a = 0; a < dots.Length; a++) dots[a].SetActive(status);
	}
}

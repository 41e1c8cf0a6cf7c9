/*
 * Drives a regular stage flag on the map and follows the same unlock, star-requirement and level
 * checks as the boss button. Here the result also picks the flag sprite: the lock sprite for
 * blocked stages and one of four flag sprites for levels 0 to 3. SetFlag runs from Start and fills
 * isUnlock and isNotStar, which OnClickFlag reads to either raise the click event or show a toast.
 * Three public tutorial hooks each act only on their own flag index. When they act, they show a
 * tutorial whose callback clicks the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnFlag : MonoBehaviour {

	[SerializeField]int idxLevel;
	[SerializeField]GameObject[] dots;
	[SerializeField]Image flag;
	[SerializeField]Sprite spriteLock, spriteFlag0, spriteFlag1, spriteFlag2, spriteFlag3;
	[SerializeField]Image star1, star2, star3;
	[SerializeField]Sprite spriteStar1, spriteStar2;
	/// <summary>
	/// Both flags stay false until SetFlag runs. isNotStar is true only for unlocked stages whose
	/// star condition is above the player's total.
	/// </summary>
	bool isUnlock = false, isNotStar = false;

	/// <summary>
	/// A stage whose unlock flag is 0 takes the first branch and deactivates this whole GameObject,
	/// so it is never clicked.
	/// </summary>
	void SetFlag() {
		if(GameStatic.StagePrefs[idxLevel].unlock == 0) {
			isUnlock = false;
			flag.sprite = spriteLock;
			SetStar(false);
			gameObject.SetActive(false);
			SetDots(false);
		}
		else if(GameStatic.Star < GameStatic.StagePrefs[idxLevel].starCondition) {
			isUnlock = false;
			isNotStar = true;
			flag.sprite = spriteLock;
			SetStar(false);
			SetDots(false);
		}
		else {
			isUnlock = true;
			switch(GameStatic.StagePrefs[idxLevel].level)	{
				case 0:
					flag.sprite = spriteFlag0;
					SetStar(false);
					SetDots(false);
					// The flag marker is placed 0.25 units below this button's position.
					EventManager.TriggerEvent(EventID.SceneWidget.OnFlag, transform.position - new Vector3(0f, 0.25f, 0f));
					break;
				case 1:
					flag.sprite = spriteFlag1;
					SetStar(true, 1);
					SetDots(true);
					break;
				case 2:
					flag.sprite = spriteFlag2;
					SetStar(true, 2);
					SetDots(true);
					break;
				case 3:
					flag.sprite = spriteFlag3;
					SetStar(true, 3);
					SetDots(true);
					break;
			}
			// This resizes the Image to the sprite just chosen. It runs only in the unlocked
			// branch, so the lock sprite keeps the Image's existing size.
			flag.SetNativeSize();
		}
	}

	void Start () {
		SetFlag();
	}

	/// <summary>
	/// Tutorial7, Tutorial19 and Tutorial31 are each guarded by a single index (1, 2 and 3 in
	/// turn), so calling one of them on any other flag does nothing.
	/// </summary>
	public void Tutorial7() {
		if(idxLevel == 1) {
			SceneWidget.Instance.tutorials.GetTutorial(7).Show(delegate {
				OnClickFlag();
			}, transform.position, new Vector2(120f, 100f));
		}
	}

	public void Tutorial19() {
		if(idxLevel == 2) {
			SceneWidget.Instance.tutorials.GetTutorial(19).Show(delegate {
				OnClickFlag();
			}, transform.position, new Vector2(120f, 100f));
		}
	}

	public void Tutorial31() {
		if(idxLevel == 3) {
			SceneWidget.Instance.tutorials.GetTutorial(31).Show(delegate {
				OnClickFlag();
			}, transform.position, new Vector2(120f, 100f));
		}
	}

	public void OnClickFlag() {
		// Indices above 59 always answer "Coming soon", even when the stage is unlocked.
		if(idxLevel > 59) {
			Utils.ShowToast("Coming soon");
			return;
		}

		if(isUnlock) {
			SoundManager.Play("ButtonClickSFX");
			EventManager.TriggerEvent(EventID.SceneWidget.OnClickFlag, idxLevel);
		}
		else if(isNotStar) {
			Utils.ShowToast("Requirement " + GameStatic.StagePrefs[idxLevel].starCondition + " star to unlock this stage");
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
					// spriteStar1 marks an earned star. Stages below index 9 show one star alone
					// in the middle slot, while later stages show three slots with the first one
					// earned.
					if(idxLevel < 9) {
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

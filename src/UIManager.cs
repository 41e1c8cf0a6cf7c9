/*
 * Drives the in-battle HUD. Awake hides the panels and resets the camp level and gold cap, and
 * OnEnable subscribes to EventManager game, currency and HP events. The START event reveals the
 * HUD, lays out skill icons and begins a repeating 20-second turn timer that spawns units. A
 * player death starts a 30-second respawn countdown that diamonds can cut short. The END event
 * stops that countdown and the turn timer, picks win or lose dialogs and mission results, and
 * kills the losing side's remaining units. Wave progress, a short warning flash and the camp A
 * upgrade checks are also kept here.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIManager : MonoBehaviour {

	[SerializeField] private Transform			canvas;
	[SerializeField] private GameObject			dialogGameEnded;
	[SerializeField] private GameObject			dialogGameWined;
	[SerializeField] private GameObject			dialogReward;
	[SerializeField] private GameObject			dialogMission;
	[SerializeField] private GameObject			dialogPause;
	[SerializeField] private GameObject			dialogTutorial;
	[SerializeField] private GameObject         guiWarning;

	[SerializeField] private RectTransform 		uiTower;
	[SerializeField] private RectTransform 		uiGold;
	[SerializeField] private RectTransform 		uiDiamond;
	[SerializeField] private RectTransform 		uiPlayer;
	[SerializeField] private RectTransform 		uiPause;
	[SerializeField] private RectTransform      uiMission;
	[SerializeField] private RectTransform      uiMinimap;
	[SerializeField] private RectTransform 		uiBag;
	[HideInInspector]	public BtnBag			btnBag;
	[HideInInspector]	public BtnItemBag		btnItemBag;

	[SerializeField] private Image				imgFillTurnBase;
	[SerializeField] private Image				imgFillHealthPlayer;
	[SerializeField] private Image				imgMaskPlayer;
	[SerializeField] private Image				imgAvatarPlayer;
	[SerializeField] private Text 				txtLvlPlayer;
	[SerializeField] private GameObject			priceReborn;
	[SerializeField] private Text 				txtGold;
	[SerializeField] private Text 				txtDiamond;
	[SerializeField] private Text 				txtStage;
	[SerializeField] private Image				imgFillHpCampA;
	[SerializeField] private Text 				txtHpCampA;

	[SerializeField] private Image				imgSkill1; 
	[SerializeField] private Image				imgSkill2; 
	[SerializeField] private Image				imgSkill3; 
	[SerializeField] private Image				imgSkill4;
	[SerializeField] private SpriteIconSKill[]	spriteIconSkill;

	[SerializeField] private RectTransform[]	transIconSkill;
	[SerializeField] private RectTransform[]	transIconSupport;
	[SerializeField] private RectTransform		transIconBag;
	[SerializeField] private RectTransform		transListBag;

	[SerializeField] private Sprite[]			spriteAvatarPlayer;

	[SerializeField] Slider			waveProgress;
	[SerializeField] Text			waveText;

	/// <summary>
	/// Found by tag in Awake; cameraManager comes from the main camera.
	/// </summary>
	GameManager		gameManager;

	CameraManager	cameraManager;
	/// <summary>
	/// coroutineNewTurn holds the running turn timer. ctReborn is non-null only while the respawn
	/// countdown runs, and OnClickRebornPlayer relies on that.
	/// </summary>
	Coroutine		coroutineNewTurn;
	Coroutine		ctReborn;

	/// <summary>
	/// ActiveUI and UnActiveUI switch the same seven panels; uiMinimap is in neither.
	/// </summary>
	void ActiveUI() {
		uiTower.gameObject.SetActive(true);
		uiGold.gameObject.SetActive(true);
		uiDiamond.gameObject.SetActive(true);
		uiPlayer.gameObject.SetActive(true);
		uiPause.gameObject.SetActive(true);
		uiMission.gameObject.SetActive(true);
		uiBag.gameObject.SetActive(true);
	}

	void UnActiveUI() {
		uiTower.gameObject.SetActive(false);
		uiGold.gameObject.SetActive(false);
		uiDiamond.gameObject.SetActive(false);
		uiPlayer.gameObject.SetActive(false);
		uiPause.gameObject.SetActive(false);
		uiMission.gameObject.SetActive(false);
		uiBag.gameObject.SetActive(false);
	}

	void Awake () {
		gameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();
		cameraManager = Camera.main.gameObject.GetComponent<CameraManager> ();

		// The HUD stays hidden until the START event calls ActiveUI.
		UnActiveUI();

		GameStatic.levelCampA = 0;
		// The gold cap comes from Formula for camp level 0, set just above.
		GameStatic.Gold = Mathf.RoundToInt (Formula.CalcMaxGoldInGame ((int)GameStatic.levelCampA));
		GameStatic.CurrentGold = 0;

		GameStatic.CurrentGold = GameStatic.CurrentGold;
	}

	void Start () {
		GameStatic.Diamond = (int)GameStatic.Diamond;
		// curStageNum is zero-based, so index 0 shows "Stage 1".
		txtStage.text = "Stage " + ((int)GameStatic.curStageNum + 1).ToString()+string.Empty;
		setDetailPlayer ();

		// Stage index 2 gives "SelectMap3a" followed by the mode's string form.
		Firebase.Analytics.FirebaseAnalytics.LogEvent("LevelSelect:", "SelectMap" + ((int)GameStatic.curStageNum + 1).ToString() + "a" + GameStatic.curStageMode, 1);
	}

	void OnUserAttemptToRate () {
		Firebase.Analytics.FirebaseAnalytics.LogEvent ("RateInGame", "Rate", 1);
		GameStatic.rate = 1;
	}

	/// <summary>
	/// OnDisable removes exactly this set, so a disabled manager gets no more callbacks.
	/// </summary>
	void OnEnable () {
		UniRate.Instance.OnUserAttemptToRate += OnUserAttemptToRate;
		EventManager.RegisterListener (EventID.GameState.START, OnGameStart);
		EventManager.RegisterListener (EventID.Currency.gold, OnGoldValue);
		EventManager.RegisterListener (EventID.Currency.diamond, OnDiamondValue);
		EventManager.RegisterListener (EventID.Player.HP_CHANGED, OnHpPlayerChanged);
		EventManager.RegisterListener (EventID.CampA.HP_CHANGED, OnHpCampAChanged);
		EventManager.RegisterListener (EventID.CampA.CURRENT_HP_CHANGED, OnCurrentHpCampAChanged);
		EventManager.RegisterListener (EventID.GameState.END, OnGameEnded);
	}

	void OnDisable () {
		UniRate.Instance.OnUserAttemptToRate -= OnUserAttemptToRate;
		EventManager.RemoveListener (EventID.GameState.START, OnGameStart);
		EventManager.RemoveListener (EventID.Currency.gold, OnGoldValue);
		EventManager.RemoveListener (EventID.Currency.diamond, OnDiamondValue);
		EventManager.RemoveListener (EventID.Player.HP_CHANGED, OnHpPlayerChanged);
		EventManager.RemoveListener (EventID.CampA.HP_CHANGED, OnHpCampAChanged);
		EventManager.RemoveListener (EventID.CampA.CURRENT_HP_CHANGED, OnCurrentHpCampAChanged);
		EventManager.RemoveListener (EventID.GameState.END, OnGameEnded);
	}

	void OnGameStart (EventParam param) {
		ActiveUI ();
		ActiveUISkillPlayer ();
		WaitForNewTurnBase (20);
	}

	//---------------------TUTORIAL--------------------------

	public void ShowTutorial33 () {
		btnBag.Tutorial33 ();
	}

	public void ShowTutorial34 () {
		btnItemBag.Tutorial34 ();
	}

	public void OnClickPause () {
		dialogPause.SetActive (true);
	}

	public void ShowTutorial () {
		dialogTutorial.SetActive (true);
	}

	/// <summary>
	/// Only Hard and Impossible have mission dialogs; other modes open nothing.
	/// </summary>
	public void ShowMission () {
		if(GameStatic.curStageMode == GameStatic.Mode.Hard) {
			dialogMission.SetActive(true);
			dialogMission.GetComponent<Dialog_Mission>().ShowBegin1();
		} else if(GameStatic.curStageMode == GameStatic.Mode.Impossible) {
			dialogMission.SetActive(true);
			dialogMission.GetComponent<Dialog_Mission>().ShowBegin2();
		}
	}

	public void ShowMissionResult() {
		dialogMission.SetActive (true);
		if(GameStatic.curStageMode == GameStatic.Mode.Hard) {
			dialogMission.GetComponent<Dialog_Mission>().ShowEnd1();
		} else if(GameStatic.curStageMode == GameStatic.Mode.Impossible) {
			dialogMission.GetComponent<Dialog_Mission>().ShowEnd2();
		}
	}

	public void ShowDialogReward () {
		dialogReward.SetActive (true);
	}

	void OnGameEnded (EventParam param) {
		// Stopping the countdown first keeps its completion from respawning the player after the
		// game has ended.
		if (ctReborn != null) {
			StopCoroutine (ctReborn);
			ctReborn = null;
		}

		if ((int)param.data == (int)WIN_LOSE_TYPE.win) {

			// From stage index 9 on, a stage whose StagePrefs level is positive decides win or
			// lose through the mission packages and shows mission results after 2 seconds. A level
			// of 0 shows the win dialog and then the reward dialog.
			if (GameStatic.curStageNum >= 9) {
				if (GameStatic.StagePrefs [(int)GameStatic.curStageNum].level > 0) {
					// In any mode other than Hard or Impossible, HasCompletedPackage returns
					// false, so this path records a loss.
					if (HasCompletedPackage()) {
						GameStatic.SetWinOrLose ((int)WIN_LOSE_TYPE.win, false);
						dialogGameWined.SetActive (true);
					} else {
						GameStatic.SetWinOrLose ((int)WIN_LOSE_TYPE.lose, false);
						dialogGameEnded.SetActive (true);
					}

					StartCoroutine (CoroutineUtils.WaitSeconds (2f, () => {
						ShowMissionResult ();
					}));
				} else {
					dialogGameWined.SetActive (true);

					StartCoroutine (CoroutineUtils.WaitSeconds (2f, () => {
						ShowDialogReward ();
					}));
				}
					
			} else {
				dialogGameWined.SetActive (true);
			}

			SoundManager.Play ("VictorySFX");

			// Kills every camp B entry that has a MonsterController and is still alive.
			for (int i = gameManager.listCampB.Count - 1; i >= 0; i--) {
				MonsterController monsterController = gameManager.listCampB [i].GetComponent<MonsterController> ();
				if (monsterController && !monsterController.isDead) {
					monsterController.Dead ();
				}
			}
				
		} else {
			dialogGameEnded.SetActive (true);

			SoundManager.Play ("DefeatSFX");

			// On a loss, the same is done for camp A soldiers.
			for (int i = gameManager.listCampA.Count - 1; i >= 0; i--) {
				SoldierController soldierController = gameManager.listCampA [i].GetComponent<SoldierController> ();
				if (soldierController && !soldierController.isDead) {
					soldierController.Dead ();
				}
			}

		}

		StopCoroutine (coroutineNewTurn);
	}

	/// <summary>
	/// Mission progress is updated before HasComplete is read. Hard checks the single Package1, and
	/// Impossible requires every Package2 entry.
	/// </summary>
	private bool HasCompletedPackage() {
		BaseMission mission = GameManager.Instance.GetMissionType ((int)GameStatic.curStageNum);

		if (GameStatic.curStageMode == GameStatic.Mode.Hard) {
			gameManager.UpdateMissionPack1 ();
			return HasCompletedPackage1 (mission.Package1);
		} else if (GameStatic.curStageMode == GameStatic.Mode.Impossible) {
			gameManager.UpdateMissionPack2 ();
			return HasCompletedPackage2 (mission.Package2);
		}

		return false;
	}

	private bool HasCompletedPackage1(BaseMissionType package1) {
		if (!package1.HasComplete)
			return false;

		return true;
	}

	/// <summary>
	/// An empty array counts as completed.
	/// </summary>
	private bool HasCompletedPackage2(BaseMissionType[] package2) {
		for (int i = 0; i < package2.Length; i++) {
			if (!package2 [i].HasComplete) {
				return false;
			}
		}

		return true;
	}

	void OnGoldValue (EventParam param) {
		// Shows current gold over the cap, for example "35/120".
		txtGold.text = GameStatic.CurrentGold.ToString () + "/" + GameStatic.Gold.ToString ();
	}

	void OnDiamondValue (EventParam param) {
		txtDiamond.text = GameStatic.Diamond.ToString ();
	}

	/// <summary>
	/// Spawns a unit immediately and restarts a full 20-second timer with an empty bar.
	/// </summary>
	public void ResetNewTurnBase () {
		if (coroutineNewTurn != null) {
			StopCoroutine (coroutineNewTurn);
			coroutineNewTurn = null;
		}

		imgFillTurnBase.fillAmount = 0;
		gameManager.SpawnUnit ();
		WaitForNewTurnBase (20);
	}

	void WaitForNewTurnBase (float time) {
		// With time 20, rate is 0.05 and each tick adds 0.05 / 20 = 0.0025, so 400 ticks fill the
		// bar.
		float rate = 1 / time;
		coroutineNewTurn = StartCoroutine (CoroutineUtils.Blink (time, rate, (resultBool) => {
			imgFillTurnBase.fillAmount += rate / time;
		}, () => {
			// On completion it spawns, clears the bar and restarts itself. It only stops in
			// OnGameEnded or ResetNewTurnBase.
			gameManager.SpawnUnit ();
			imgFillTurnBase.fillAmount = 0;
			WaitForNewTurnBase (20);
		}));
	}

	public void OnClickRebornPlayer () {
		// Works only during the respawn countdown and with at least 50 diamonds. For example, 70
		// diamonds become 20 and the player respawns at once.
		if (ctReborn != null && (int)GameStatic.Diamond >= 50) {
			GameStatic.Diamond = (int)GameStatic.Diamond - 50;
			StopCoroutine (ctReborn);
			ctReborn = null;
			priceReborn.SetActive (false);
			imgAvatarPlayer.color = Color.white;
			imgMaskPlayer.fillAmount = 0;
			gameManager.SpawnPlayer (false);
			cameraManager.ResetCamera ();
		}
	}

	void OnHpPlayerChanged (EventParam param) {
		// Skill icons come from the selected hero's sprite set on every HP event, so that set
		// needs at least four sprites.
		imgSkill1.sprite = spriteIconSkill [(int)GameStatic.heroSelected].arrSprite [0];
		imgSkill2.sprite = spriteIconSkill [(int)GameStatic.heroSelected].arrSprite [1];
		imgSkill3.sprite = spriteIconSkill [(int)GameStatic.heroSelected].arrSprite [2];
		imgSkill4.sprite = spriteIconSkill [(int)GameStatic.heroSelected].arrSprite [3];

		if (param.data != null) {
			// param.data must be an object array holding a float hp and an int maxHp, because the
			// unboxing casts need those exact types. For example, 30 of 120 gives a fill of 0.25.
			object[] hpData = (object[])param.data;
			float hp = (float)hpData [0];
			int maxHp = (int)hpData [1];
			imgFillHealthPlayer.fillAmount = hp / maxHp;

			if (hp <= 0) {
				// The 30-second countdown starts the mask full and takes (1/30) / 30 = 1/900 from
				// it per tick.
				float rate = 1f / 30f;
				imgAvatarPlayer.color = new Color (0.5f, 0.5f, 0.5f, 1);
				imgMaskPlayer.fillAmount = 1;

				priceReborn.SetActive (true);
				ctReborn = StartCoroutine (CoroutineUtils.Blink (30, rate, (resultBool) => {
					imgMaskPlayer.fillAmount -= rate / 30f;
				}, () => {
					ctReborn = null;
					priceReborn.SetActive (false);
					// A value of -1 means no result has been recorded yet, so the player respawns
					// only while the game is still running.
					if (GameStatic.IsWinOrLose == -1) {
						imgAvatarPlayer.color = Color.white;
						imgMaskPlayer.fillAmount = 0;
						gameManager.SpawnPlayer (false);
						cameraManager.ResetCamera ();
					}
				}));
			}
		}
	}

	void OnHpCampAChanged (EventParam param) {
		// Resets camp A's current HP to its new maximum.
		GameStatic.CurrentHpCampA = GameStatic.HpCampA;
	}

	void OnCurrentHpCampAChanged (EventParam param) {
		if (GameStatic.CurrentHpCampA <= 0) {
			imgFillHpCampA.fillAmount = 0;
			txtHpCampA.text = 0.ToString () + " / " + GameStatic.HpCampA.ToString ();
			// At zero or below, the display is pinned to 0 and a loss is recorded.
			GameStatic.SetWinOrLose ((int)WIN_LOSE_TYPE.lose, true);
		} else {
			imgFillHpCampA.fillAmount = GameStatic.CurrentHpCampA / GameStatic.HpCampA;
			txtHpCampA.text = GameStatic.CurrentHpCampA.ToString () + " / " + GameStatic.HpCampA.ToString ();
		}
	}

	void setDetailPlayer () {
		txtLvlPlayer.text = GameStatic.HeroPrefs [(int)GameStatic.heroSelected].Level.ToString ();
		imgAvatarPlayer.sprite = spriteAvatarPlayer[(int)GameStatic.heroSelected];
	}

	public void ActiveUISkillPlayer () {
		// Icons are placed right to left from x -47 in steps of 88, supports first and hero skills
		// after. For example, two supports and one skill sit at -47, -135 and -223.
		float posX = -47f;
		int numSkill = 0;
		for (int i = 0; i < GameStatic.SkillPrefs.Length; i++) {
			if (GameStatic.SkillPrefs [i].Unlock == 1 && GameStatic.SkillPrefs [i].Selected == 1) {
				// transIconSupport is indexed like SkillPrefs, so it needs an entry for each skill
				// index that can be selected.
				transIconSupport [i].anchoredPosition = new Vector2 (posX, -50);
				// Each icon starts below at y -50 and slides up to y 50 over 0.5 seconds.
				transIconSupport [i].DOAnchorPosY (50, 0.5f).SetEase (Ease.OutBack);
				posX -= 88;
				numSkill++;
			}
		}

		if (GameStatic.HeroPrefs [(int)GameStatic.heroSelected].Skill > 0) {
			for (int i = 0; i < GameStatic.HeroPrefs [(int)GameStatic.heroSelected].Skill; i++) {
				transIconSkill [i].anchoredPosition = new Vector2 (posX, -50);
				transIconSkill [i].DOAnchorPosY (50, 0.5f).SetEase (Ease.OutBack);
				posX -= 88;
				numSkill++;
			}
		}

		// When any icon is shown, the bag button and list move up by 90 to clear the icon row.
		if (numSkill == 0) {
			transIconBag.anchoredPosition = new Vector2 (-50, 50);
			transListBag.anchoredPosition = new Vector2 (-50, 20);
		} else {
			transIconBag.anchoredPosition = new Vector2 (-50, 140);
			transListBag.anchoredPosition = new Vector2 (-50, 110);
		}
	}

	public void UpdateGuiRoundProgress()
	{
		// The bar is capped at 1 once idxWave reaches WaveTotal.
		if (gameManager.idxWave < gameManager.WaveTotal) {
			// The float cast avoids integer division. For example, wave 3 of 10 gives 0.3 and the
			// text "3/10".
			this.waveProgress.value = (gameManager.idxWave) / (float)gameManager.WaveTotal;
		} else {
			this.waveProgress.value = 1f;
		}
		this.waveText.text = gameManager.idxWave + "/" + gameManager.WaveTotal;
	}

	public void UpdateGuiWarning()
	{
		// A call while the warning is already visible does nothing, so each flash lasts 0.5
		// seconds.
		if (!guiWarning.activeSelf) {
			this.ActiveGuiWarning ();
			this.CancelInvoke ("UnActiveGuiWarning");
			this.Invoke ("UnActiveGuiWarning", 0.5f);
		}
	}

	void ActiveGuiWarning()
	{
		guiWarning.SetActive(true);
	}

	void UnActiveGuiWarning()
	{
		guiWarning.SetActive(false);
	}

	/// <summary>
	/// All three conditions must hold: the full-unit mission is done, the next soldier type is
	/// unlocked, and the pack limit is not reached while the pack-assignment mission is unfinished.
	/// </summary>
	public bool CanShowUICampA() {
		if (!gameManager.GetMissionStatus(Mission.MissionKeys.CompletedFullUnit))
			return false;

		if (!IsUnlock ())
			return false;

		if (!gameManager.GetMissionStatus (Mission.MissionKeys.CompletedPackUnitAssign) && CheckStatusPackage () )
			return false;

		return true;
	}

	bool IsUnlock () {
		for (int i = 0; i < GameStatic.SoldierPrefs.Length; i++) {
			// The next level's soldier type is levelCampA + 1, so level 0 requires an unlocked
			// Type 1.
			if (GameStatic.SoldierPrefs [i].Type == (int)GameStatic.levelCampA + 1 && GameStatic.SoldierPrefs [i].Unlock == 1) {
				return true;
			}
		}

		return false;
	}

	bool CheckStatusPackage () {
		BaseMission mission = GameManager.Instance.GetMissionType ((int)GameStatic.curStageNum);

		if (GameStatic.curStageMode == GameStatic.Mode.Hard) {
			return CheckStatusPackage1 (mission.Package1);
		} else if (GameStatic.curStageMode == GameStatic.Mode.Impossible) {
			return CheckStatusPackage2 (mission.Package2);
		}

		return false;
	}

	bool CheckStatusPackage1(BaseMissionType package1) {
		// Returns true once levelCampA reaches the number of hero IDs. For example, three IDs and
		// level 3 give true.
		if (package1.IDHeroArray != null && package1.IDHeroArray.Length > 0 && (int)GameStatic.levelCampA >= package1.IDHeroArray.Length) {
			return true;
		}

		return false;
	}

	bool CheckStatusPackage2(BaseMissionType[] package2) {
		for (int i = 0; i < package2.Length; i++) {
			// Only the first package with a non-empty IDHeroArray decides the result; later
			// packages are not checked.
			if (package2 [i].IDHeroArray != null && package2 [i].IDHeroArray.Length > 0) {
				if ((int)GameStatic.levelCampA >= package2 [i].IDHeroArray.Length) {
					return true;
				}

				return false;
			}
		}

		return false;
	}

}

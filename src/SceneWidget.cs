/*
 * Runs the main map screen. Awake publishes the static Instance, plays the loading overlay out,
 * refreshes the sale buttons and starts fetching ads. Start sets the camera's horizontal limits
 * from the two tiled maps, places the camera at the current flag, queues tutorials, and starts a
 * coroutine. After one successful date fetch per session, that coroutine updates a daily hero
 * unlock and grants VIP rewards. While enabled, the class listens through EventManager for flag
 * and diamond events. Update drags the camera sideways. Button handlers open dialogs, and reward
 * code writes straight into GameStatic before showing a Dialog_View.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using GameStruct;
using GooglePlayGames;
using Heyzap;
using Tiled2Unity;
using TMPro;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Firebase.Analytics;

public class SceneWidget : MonoBehaviour {
	public static SceneWidget Instance { get; private set; }

	/// <summary>
	/// Runs before OnEnable on this object, so both ad fetches have been requested by the time
	/// OnEnable checks HZIncentivizedAd.IsAvailable for btnGift. Instance is overwritten by
	/// whichever SceneWidget wakes last.
	/// </summary>
	private void Awake () {
		Instance = this;
        var loadingPrefab = Resources.Load<GameObject>("ui/loading");
        var loading = Instantiate(loadingPrefab);
        loading.GetComponent<Dialog_Loading>().PrepareLoad(0);
        loading.GetComponent<Dialog_Loading>().DoLoadOut(null);
        TrackBtnSale();
        AdsController.RequestInterstitial();
        HZIncentivizedAd.Fetch();
	}

	public Tutorials tutorials = new Tutorials();
	/// <summary>
	/// Static, so it survives scene reloads. It turns true only after a fetched date parses, so a
	/// failed fetch is retried on the next Start, while a successful one stops later runs of
	/// VIPCoroutine.
	/// </summary>
	public static bool isGotTime = false;
	
	private void Start () {

		// The view size must exist before the bounds below are computed, since both bounds use
		// half the width.
		mainCameraHeight = 2f * mainCamera.orthographicSize;
		mainCameraWidth = mainCameraHeight * mainCamera.aspect;
		// These bounds keep the camera's view inside the two maps. With orthographicSize 5 and a
		// 16:9 aspect, the width is 17.78, so minCameraX is map1's left edge + 8.89. tiledMap1 must
		// lie left of tiledMap2.
		minCameraX = tiledMap1.GetAnchorTiledMap(TiledMap.Anchor_TiledMap.MiddleLeft).x + (mainCameraWidth / 2);
		maxCameraX = tiledMap2.GetAnchorTiledMap(TiledMap.Anchor_TiledMap.MiddleRight).x - (mainCameraWidth / 2);

		// Centres the view 1.25 units left of the flag. For example, a flag at x = 3 with
		// minCameraX = -2 gives x = 1.75. y is pinned to 0 and z to -10, as everywhere else the
		// camera moves.
		mainCamera.transform.position = new Vector3(Mathf.Clamp(_curFlagPos.x - 1.25f, minCameraX, maxCameraX), 0, -10f);
		
		// Each tutorial gets its click callback, the button's world position and a size. Whether
		// it actually appears is decided inside Tutorials.
		tutorials.GetTutorial(4).Show(OnClickSoldier, tfSoldierButton.position, new Vector2(110, 180));
        tutorials.GetTutorial(12).Show(OnClickTreasure, tfTreasureButton.position, new Vector2(110, 100));
        tutorials.GetTutorial(23).Show(OnClickTreasure, tfTreasureButton.position, new Vector2(110, 100));
        SetPlayerHeader();
        DataManager.Instance.SaveGame();

        GameStatic.Diamond = (int)GameStatic.Diamond;
		GameStatic.Star = GameStatic.Star;

		GameStatic.isPVPMode = false;

		UpdateStar();
        StartCoroutine(VIPCoroutine());
    }

    /// <summary>
    /// The date comes from the parsed response text, not the device clock: DateTime.Now is only a
    /// placeholder that TryParse overwrites. An error, or an unparsable body, ends the coroutine
    /// with isGotTime still false and no rewards given.
    /// </summary>
    private IEnumerator VIPCoroutine()
    {
        if (!isGotTime)
        {
            var dateTime = DateTime.Now;

            WWW www = new WWW("https://goo.gl/WVtxLy");
            yield return www;
            if(string.IsNullOrEmpty(www.error) || !string.IsNullOrEmpty(www.text))
            {
                if (!DateTime.TryParse(www.text, out dateTime))
                    yield break;
                isGotTime = true;
            }
            else
            {
                yield break;
            }

            // Only the day of the month is compared. A stored 14 and a fetched 15 unlock hero 2 if
            // it is still locked. A stored 5 against the 5th of a later month counts as the same
            // day. A stored 0 means no day was saved yet, so the value is only recorded.
            if (GameStatic.DayViking != 0 && GameStatic.DayViking != dateTime.Day)
            {
                if (GameStatic.HeroPrefs[2].Unlock == 0)
                {
                    GameStatic.HeroPrefs[2].Unlock = 1;
                }
                GameStatic.DayViking = dateTime.Day;
                PlayerPrefs.SetInt("DayViking", GameStatic.DayViking);
            }
            else
            {
                GameStatic.DayViking = dateTime.Day;
                PlayerPrefs.SetInt("DayViking", GameStatic.DayViking);
            }
            // Runs when the player has a VIP tier or card days left, and the fetched date differs
            // from either stored date.
            if (GameStatic.Vip > 0 || GameStatic.vipExpire > 0)
            {
                if (dateTime.Day != GameStatic.DayVIP.Day || dateTime.Month != GameStatic.DayVIP.Month || dateTime.Year != GameStatic.DayVIP.Year
                    || dateTime.Day != GameStatic.DayVipPurchase.Day || dateTime.Month != GameStatic.DayVipPurchase.Month || dateTime.Year != GameStatic.DayVipPurchase.Year)
                {
                    // Whole days since purchase are taken off vipExpire before VIPReward runs, so
                    // the card check sees the reduced value. For example, with vipExpire 3 and 3
                    // days elapsed it drops to 0, and no card reward is given even though isCard
                    // is true.
                    TimeSpan dateSub = dateTime - GameStatic.DayVipPurchase;
                    GameStatic.vipExpire -= dateSub.Days;
                    VIPReward(dateSub.Days > 0 ? true : false);
                    DataManager.Instance.SaveDayVIP(dateTime);
                }
                else
                {
                    yield break;
                }

            }
        }
        else
        {
            yield break;
        }
    }

	/// <summary>
	/// packageBtn and GameStatic._packageSale are matched by index. A 0 shows the button, and any
	/// other value hides it. _packageSale needs at least packageBtn.Length entries.
	/// </summary>
	public void TrackBtnSale()
    {
        for (int i = 0; i < packageBtn.Length; i++)
        {
            if(GameStatic._packageSale[i] == 0)
            {
                packageBtn[i].SetActive(true);
            }
            else
            {
                packageBtn[i].SetActive(false);
            }
        }
    }

	/// <summary>
	/// These three listeners must match the removals in OnDisable. Otherwise events would still
	/// reach this object after it is disabled.
	/// </summary>
	private void OnEnable () {
		EventManager.RegisterListener(EventID.SceneWidget.OnClickFlag, OnClickFlag);
		EventManager.RegisterListener(EventID.SceneWidget.OnFlag, OnFlag);
		EventManager.RegisterListener(EventID.Currency.diamond, UpdateDiamond);
		if (HZIncentivizedAd.IsAvailable()) {
			btnGift.SetActive(true);
		} else {
			btnGift.SetActive(false);
		}
	}

    /// <summary>
    /// Passes a fixed app-scheme URL to Application.OpenURL; the operating system picks the
    /// handler.
    /// </summary>
    public void OpenFaceBook()
    {
		Application.OpenURL("fb://facewebmodal/f?href=https://www.facebook.com/FrontierWars/");
	}

	private void OnDisable () {
		EventManager.RemoveListener(EventID.SceneWidget.OnClickFlag, OnClickFlag);
		EventManager.RemoveListener(EventID.SceneWidget.OnFlag, OnFlag);
		EventManager.RemoveListener(EventID.Currency.diamond, UpdateDiamond);
	}

    
    /// <summary>
    /// The ShowTutorial methods forward to a flag button, the treasure dialog or Tutorials. Numbers
    /// 15 and 26 do nothing when Dialog_Treasure is unset.
    /// </summary>
    public void ShowTutorial7()
    {
        tfFlagButton2.Tutorial7();
        
    }

    public void ShowTutorial15()
    {
        if (Dialog_Treasure != null)
            Dialog_Treasure.GetComponent<Dialog_Treasure>().Tutorial15();
    }

    public void ShowTutorial16()
    {
        tutorials.GetTutorial(16).Show(OnClickHeroes, tfHeroButton.position, new Vector2(110, 180));
    }

    public void ShowTutorial19()
    {
        tfFlagButton3.Tutorial19();
    }
    
    public void ShowTutorial26()
    {
        if (Dialog_Treasure != null)
            Dialog_Treasure.GetComponent<Dialog_Treasure>().Tutorial26();
    }
    
    public void ShowTutorial27()
    {
        tutorials.GetTutorial(27).Show(OnClickSkill, tfSkillButton.position, new Vector2(110, 180));
    }

    public void ShowTutorial31()
    {
        tfFlagButton4.Tutorial31();
    }

    /// <summary>
    /// heroSelected is used directly as an index, so spriteHeaders needs an entry for every
    /// selectable hero.
    /// </summary>
    public void SetPlayerHeader()
    {
        imgHeader.sprite = spriteHeaders[GameStatic.heroSelected];
    }

    /// <summary>
    /// param.data is unboxed as a Vector3. The position is stored for Start, an effect is spawned
    /// there, and the camera gets the same offset and clamp that Start uses.
    /// </summary>
    private void OnFlag (EventParam param) {
		if (param.data != null) {
			_curFlagPos = (Vector3) param.data;
			var effect = Instantiate (effectFlag, _curFlagPos, Quaternion.identity);
			mainCamera.transform.position = new Vector3 (Mathf.Clamp (_curFlagPos.x - 1.25f, minCameraX, maxCameraX), 0, -10f);
		}
	}

	/// <summary>
	/// Clicks are ignored while the battle dialog is already open. data is the stage index. Levels
	/// 0, 1 and 2 give modes 1, 2 and 3, level 3 also gives mode 3, and any other level leaves
	/// curStageMode unchanged.
	/// </summary>
	private void OnClickFlag (EventParam param) {
		if (param.data != null && !dialogBattleView.activeSelf) {
			GameStatic.curStageNum = (int) param.data;

			switch (GameStatic.StagePrefs[GameStatic.curStageNum].level) {
				case 0:
					GameStatic.curStageMode = 1;
					break;
				case 1:
					GameStatic.curStageMode = 2;
					break;
				case 2:
					GameStatic.curStageMode = 3;
					break;
				case 3:
					GameStatic.curStageMode = 3;
					break;
			}

			dialogBattleView.SetActive (true);
		}
	}

	public void OnClickHummerStar () {
	}

	/// <summary>
	/// Adds the 300 diamonds at once and shows a single-card reward dialog.
	/// </summary>
	public void ReceiveFirstVip()
    {
        var rewards = new CardRerward[1];
        rewards[0] = new CardRerward(0, "VIP Card", diamond, 300);
        GameStatic.Diamond += 300;
        var dialogprefab = Resources.Load<GameObject>("ui/Dialog_View");
        var dialogView = Instantiate(dialogprefab);
        dialogView.transform.SetParent(canvas, false);
        dialogView.GetComponent<Dialog_View>().InitReward(rewards);
    }

    /// <summary>
    /// Returns early when there is no tier and no card reward to give. index moves the tier rewards
    /// one slot right when the card takes slot 0. For example, Vip 0 with a card gives one slot,
    /// and Vip 4 with a card gives five slots, with the tier rewards in slots 1 to 4.
    /// </summary>
    public void VIPReward(bool isCard)
    {
        if (GameStatic.Vip <= 0 && (GameStatic.vipExpire <= 0 || !isCard))
        {
            return;
        }
        var index = 0;
        var rewardCount = 4;
        if (GameStatic.Vip <= 0)
        {
            rewardCount = 0;
        }
        if (GameStatic.vipExpire > 0 && isCard)
        {
            index = 1;
            rewardCount++;
        }
        
        
        var rewards = new CardRerward[rewardCount];
        
        if (GameStatic.vipExpire > 0 && isCard)
        {
            rewards[0] = new CardRerward(0, "VIP Card", diamond, 300);
            GameStatic.Diamond += 300;
        }
        
        // Random.Range with ints excludes the upper bound. The index picked from heroSouls is
        // reused on HeroPrefs, and the one from summonSouls on SoldierPrefs, so each pair must
        // line up. Tiers outside 1 to 5 add nothing.
        switch (GameStatic.Vip)
        {
            case 1:
                rewards[0+index] = new CardRerward(0, "Diamond", diamond, 30);
                GameStatic.Diamond += 30;
                var rand110 = UnityEngine.Random.Range(0, heroSouls.Length);
                rewards[1+index] = new CardRerward(5, "Hero Soul", heroSouls[rand110], 1);
                GameStatic.HeroPrefs[rand110].Soul += 1;
                rewards[2 + index] = new CardRerward(3, "Skill Potion", potion, 5);
                GameStatic.Potion += 5;
                break;
            case 2:
                rewards[0+ index] = new CardRerward(0, "Diamond", diamond, 50);
                GameStatic.Diamond += 50;
                var rand210 = UnityEngine.Random.Range(0, heroSouls.Length);
                rewards[1 + index] = new CardRerward(5, "Hero Soul", heroSouls[rand210], 1);
                GameStatic.HeroPrefs[rand210].Soul += 1;
                rewards[2 + index] = new CardRerward(3, "Skill Potion", potion, 10);
                GameStatic.Potion += 10;
                break;
            // Tier 3 unlocks hero 6 outright and shows the dragon icon, instead of giving potions.
            case 3:
                rewards[0 + index] = new CardRerward(0, "Diamond", diamond, 80);
                GameStatic.Diamond += 80;
                var rand310 = UnityEngine.Random.Range(0, heroSouls.Length);
                rewards[1 + index] = new CardRerward(5, "Hero Soul", heroSouls[rand310], 1);
                GameStatic.HeroPrefs[rand310].Soul += 1;
                var rand311 = UnityEngine.Random.Range(0, summonSouls.Length);
                rewards[2 + index] = new CardRerward(4, "Soldier Soul", summonSouls[rand311], 20);
                GameStatic.SoldierPrefs[rand311].Soul += 20;
                rewards[3 + index] = new CardRerward(6, "Zereg", dragon, 1);
                GameStatic.HeroPrefs[6].Unlock = 1;
                break;
            // Tiers 4 and 5 add runes to SeedPrefs, using an index picked from jewels.
            case 4:
                rewards[0 + index] = new CardRerward(0, "Diamond", diamond, 150);
                GameStatic.Diamond += 150;
                var rand410 = UnityEngine.Random.Range(0, heroSouls.Length);
                rewards[1 + index] = new CardRerward(5, "Hero Soul", heroSouls[rand410], 2);
                GameStatic.HeroPrefs[rand410].Soul += 2;
                var rand411 = UnityEngine.Random.Range(0, summonSouls.Length);
                rewards[2 + index] = new CardRerward(4, "Soldier Soul", summonSouls[rand411], 40);
                GameStatic.SoldierPrefs[rand411].Soul += 40;
                var rand412 = UnityEngine.Random.Range(0, jewels.Length);
                rewards[3 + index] = new CardRerward(2, "Runes", jewels[rand412], 20);
                GameStatic.SeedPrefs[rand412].seed += 20;
                break;
            case 5:
                rewards[0 + index] = new CardRerward(0, "Diamond", diamond, 250);
                GameStatic.Diamond += 250;
                var rand510 = UnityEngine.Random.Range(0, heroSouls.Length);
                rewards[1 + index] = new CardRerward(5, "Hero Soul", heroSouls[rand510], 3);
                GameStatic.HeroPrefs[rand510].Soul += 3;
                var rand511 = UnityEngine.Random.Range(0, summonSouls.Length);
                rewards[2 + index] = new CardRerward(4, "Soldier Soul", summonSouls[rand511], 60);
                GameStatic.SoldierPrefs[rand511].Soul += 60;
                var rand512 = UnityEngine.Random.Range(0, jewels.Length);
                rewards[3 + index] = new CardRerward(2, "Runes", jewels[rand512], 50);
                GameStatic.SeedPrefs[rand512].seed += 50;
                break;
        }

        // The dialog is built only after every grant has been applied. SetParent with false keeps
        // the prefab's own layout inside the canvas.
        var dialogprefab = Resources.Load<GameObject>("ui/Dialog_View");
        var dialogView = Instantiate(dialogprefab);
        dialogView.transform.SetParent(canvas, false);
        dialogView.GetComponent<Dialog_View>().InitReward(rewards);
    }
    /// <summary>
    /// Dragging starts only when the press is not over UI and the ray hits no collider. origin is
    /// the pointer's world point at the start of the drag. dragOffset is the pointer's current
    /// position relative to the camera, so the camera moves opposite to the pointer. For example,
    /// camera 0 and offset 2 give origin 2; moving to offset 5 puts the camera at -3 before
    /// clamping. Over a collider the offset stops updating and the camera holds still.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            if (PointerUtils.IsPointerOverGameObject())
                return;

            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (!Physics.Raycast(ray, out hit))
            {
                dragOffset = (Camera.main.ScreenToWorldPoint(Input.mousePosition)) - mainCamera.transform.position;
                if (!isDrag)
                {
                    isDrag = true;
                    origin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                }
            }
        }
        else
        {
            isDrag = false;
        }
        if (isDrag)
        {
            mainCamera.transform.position = new Vector3(Mathf.Clamp(origin.x - dragOffset.x, minCameraX, maxCameraX), 0, -10f);
        }
    }

    /// <summary>
    /// These handlers play the click sound and then activate their dialog. Several of them are also
    /// passed to Tutorials as completion callbacks.
    /// </summary>
    public void OnClickTreasure () {
        SoundManager.Play ("ButtonClickSFX");
        Dialog_Treasure.SetActive (true);
    }

    public void OnClickSetting () {
        SoundManager.Play ("ButtonClickSFX");
        Dialog_Setting.SetActive (true);
    }

    public void OnClickMission () {
        SoundManager.Play ("ButtonClickSFX");
        Dialog_Achievement.SetActive (true);
    }

    public void OnClickHeroes () {
        SoundManager.Play ("ButtonClickSFX");
        Dialog_Heroes.SetActive (true);
    }

    public void OnClickSoldier () {
        SoundManager.Play ("ButtonClickSFX");
        Dialog_Soldier.SetActive (true);
    }

    public void OnClickSkill () {
        SoundManager.Play ("ButtonClickSFX");
        Dialog_Skill.SetActive (true);
    }

    public void OnClickStore () {
        SoundManager.Play ("ButtonClickSFX");
        Dialog_Store.SetActive (true);
    }

    public void OnClickDaily () {
        SoundManager.Play ("ButtonClickSFX");
        Dialog_DailyLogin.SetActive (true);
    }

    public void OnClickVIPCard () {
        SoundManager.Play ("ButtonClickSFX");
        Dialog_VIPCard.SetActive (true);
    }

    /// <summary>
    /// PVP and Arena only show a toast.
    /// </summary>
    public void OnClickPVP () {
        SoundManager.Play ("ButtonClickSFX");
        Utils.ShowToast("Coming soon....", 480, 50);
    }

    public void OnClickArena () {
        SoundManager.Play ("ButtonClickSFX");
        Utils.ShowToast("Coming soon....", 480, 50);
    }

    public void OnClickItems () {
        SoundManager.Play ("ButtonClickSFX");
        Dialog_Items.SetActive (true);
    }

    /// <summary>
    /// rate is set to 1 whether or not the player actually rates.
    /// </summary>
    public void OnClickRate()
    {
        SoundManager.Play("ButtonClickSFX");
        UniRate.Instance.RateIfNetworkAvailable();
        Firebase.Analytics.FirebaseAnalytics.LogEvent("RateMenu", "Rate", 1);
        GameStatic.rate = 1;
    }

    /// <summary>
    /// The cast requires Play Games to be the active Social platform. Any other platform makes it
    /// throw.
    /// </summary>
    public void OnClickRank () {
        SoundManager.Play ("ButtonClickSFX");
        ((PlayGamesPlatform) Social.Active).ShowLeaderboardUI ("LEADERBOARD_ID");
        HeyzapAds.ShowMediationTestSuite();
    }

    public void OnClickLina () {
        SoundManager.Play ("ButtonClickSFX");
        Dialog_Lina.SetActive (true);
    }

    public void OnClickThad () {
        SoundManager.Play ("ButtonClickSFX");
        Dialog_Thad.SetActive (true);
    }

    /// <summary>
    /// param is ignored; the text is always read from GameStatic.Diamond.
    /// </summary>
    public void UpdateDiamond (EventParam param) {
        txt_diamond.text = GameStatic.Diamond.ToString();
    }

    public void UpdateStar () {
        txt_star.text = GameStatic.Star.ToString();
    }

    #region  Properties

    /// <summary>
    /// These getters return the serialized arrays themselves, not copies, so a change made by a
    /// caller changes this component's data.
    /// </summary>
    public GameObject GetDiamondObject {
        get {
            return diamond;
        }
    }

    public GameObject GetPotionObject {
        get {
            return potion;
        }
    }

    public GameObject[] GetHeroSoulObjects {
        get {
            return heroSouls;
        }
    }

    public GameObject[] GetSummonSoulObjects {
        get {
            return summonSouls;
        }
    }

    public GameObject[] GetJewelObjects {
        get {
            return jewels;
        }
    }

    public GameObject[] GetPropObjects {
        get {
            return props;
        }
    }

    #endregion

    #region ADS
    /// <summary>
    /// btnGift is hidden after use. OnEnable shows it again only if an incentivized ad is available
    /// then.
    /// </summary>
    public void OnClickShowGift () {
        SoundManager.Play ("ButtonClickSFX");
        Dialog_Gift.SetActive (true);
        btnGift.SetActive (false);
    }

	#endregion

	/// <summary>
	/// Reward dialogs are parented here.
	/// </summary>
	[SerializeField] private Transform canvas;
    [SerializeField] private GameObject dialogBattleView;
    [SerializeField] private GameObject Dialog_Heroes;
    [SerializeField] private GameObject Dialog_Soldier;
    [SerializeField] private GameObject Dialog_Skill;
    [SerializeField] private GameObject Dialog_Store;
    [SerializeField] private GameObject Dialog_Achievement;
    [SerializeField] private GameObject Dialog_Setting;
    [SerializeField] private GameObject Dialog_Treasure;
    [SerializeField] private GameObject Dialog_DailyLogin;
    [SerializeField] private GameObject Dialog_VIPCard;
    [SerializeField] private GameObject Dialog_Items;
	[SerializeField] private GameObject Dialog_Lina;
	[SerializeField] private GameObject Dialog_Thad;
	[SerializeField] private GameObject Dialog_Gift;
	[SerializeField] private GameObject btnGift;

    /// <summary>
    /// World positions used to anchor tutorial highlights.
    /// </summary>
    [SerializeField] private Transform tfSoldierButton;
	[SerializeField] private BtnFlag tfFlagButton2;
    [SerializeField] private Transform tfTreasureButton;
	[SerializeField] private BtnFlag tfFlagButton3;
    
    [SerializeField] private Transform tfHeroButton;
    [SerializeField] private Transform tfSkillButton;
	[SerializeField] private BtnFlag tfFlagButton4;
    
    [SerializeField] private Camera mainCamera;
	/// <summary>
	/// tiledMap1 sets the left camera limit and tiledMap2 sets the right one.
	/// </summary>
	[SerializeField] private TiledMap tiledMap1, tiledMap2;
	[SerializeField] private Text txt_diamond, txt_star;
    [SerializeField] private Image imgHeader;
    
    [SerializeField] private Sprite[] spriteHeaders;

    /// <summary>
    /// Icon prefabs used as reward card images. The arrays are indexed in step with the GameStatic
    /// collections they reward.
    /// </summary>
    [SerializeField] private GameObject effectFlag, diamond;
    [SerializeField] private GameObject[] props;
    [SerializeField] private GameObject[] jewels;
    [SerializeField] private GameObject potion;
    [SerializeField] private GameObject[] heroSouls;
    [SerializeField] private GameObject[] summonSouls;
    [SerializeField] private GameObject dragon;
    [SerializeField] private GameObject[] packageBtn;
    
	/// <summary>
	/// Drag state written in Update. minCameraX and maxCameraX are set once in Start and clamp
	/// every camera move.
	/// </summary>
	private float mainCameraWidth, mainCameraHeight;
	private bool isDrag;
	private Vector3 origin;
	private Vector3 dragOffset;
	private float minCameraX;
	private float maxCameraX;

	private float stepValue;
	private int _idxLevel;

	/// <summary>
	/// Set by OnFlag and read by Start. It stays at the origin if no flag event has arrived before
	/// Start.
	/// </summary>
	private Vector3 _curFlagPos;
}

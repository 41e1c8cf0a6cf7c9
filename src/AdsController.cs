/*
 * Starts the ad, Facebook and Google Play Games services when the object wakes, and keeps a single
 * instance alive across scene loads. The static methods fetch and show interstitial and
 * incentivized ads through Heyzap, so other code can call them without a reference. A completed
 * incentivized view adds 20 diamonds to GameStatic.Diamond, shows a popup in Vietnamese or English
 * and logs an analytics event. An incomplete view only shows a popup, and an unavailable ad logs a
 * failure and starts a new fetch.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Heyzap;

public class AdsController : MonoBehaviour {
	private static AdsController	singleton;

	/// <summary>
	/// Awake runs on each instance before Start, so these service calls also run on an instance
	/// that Start then destroys as a second copy.
	/// </summary>
	void Awake () {
		HeyzapAds.Start ("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);

		// FB.Init reports back through InitCallback, so the already-initialized path calls
		// ActivateApp directly.
		if (!Facebook.Unity.FB.IsInitialized) {
			// Initialize the Facebook SDK
			Facebook.Unity.FB.Init (InitCallback, OnHideUnity);
		} else {
			// Already initialized, signal an app activation App Event
			Facebook.Unity.FB.ActivateApp ();
		}

		// The builder is given no options. InitializeInstance has to run before Activate.
		GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder ().Build ();
		GooglePlayGames.PlayGamesPlatform.InitializeInstance (config);
		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
		// Activate the Google Play Games platform
		GooglePlayGames.PlayGamesPlatform.Activate ();

	}
		

	void OnApplicationPause (bool pause) {

	}

	void Start () {
		// The first instance to reach Start becomes the singleton. Later ones destroy their
		// GameObject and return before authenticating.
		if (singleton != null) {
			Destroy (gameObject);
			return;
		}

		singleton = this;
		DontDestroyOnLoad (gameObject);
		// The sign-in result is ignored.
		Social.localUser.Authenticate ((bool success) => {
		});
	}

	void OnHideUnity (bool isGameShown) {
	}

	void InitCallback () {
		if (Facebook.Unity.FB.IsInitialized) {
			// Signal an app activation App Event
			Facebook.Unity.FB.ActivateApp ();
		} else {
			Debug.Log ("Failed to Initialize the Facebook SDK");
		}
	}

	/// <summary>
	/// Fetches the incentivized ad so ShowAds can find one available later.
	/// </summary>
	public static void LoadUnityAds() {
		HZIncentivizedAd.Fetch ();
	}

	public static void RequestInterstitial() {
		HZInterstitialAd.Fetch ();
	}

	/// <summary>
	/// Fetches right after showing so the next interstitial is preloaded.
	/// </summary>
	public static void ShowAdFull () {
		HZInterstitialAd.Show ();
		HZInterstitialAd.Fetch ();
	}

	public static void ShowAds () {
		if (HZIncentivizedAd.IsAvailable ()) {
			// Handles only the two result states shown here; any other state leaves the game
			// unchanged.
			HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
				if (adState.Equals("incentivized_result_complete")) {
					if (Application.systemLanguage == SystemLanguage.Vietnamese) { 
						MNPopup popup = new MNPopup ("Chúc mừng", "Chúc mừng bạn đã nhận quà thành công!");
						popup.AddAction ("Ok", delegate() { });
						popup.AddDismissListener(delegate () { });
						popup.Show ();
					} else {
						MNPopup popup = new MNPopup ("Congratulations", "The Gift has been received successfully!");
						popup.AddAction ("Ok", delegate() { });
						popup.AddDismissListener(delegate () { });
						popup.Show ();
					}
					// The reward is a flat 20. For example, 30 diamonds become 50.
					GameStatic.Diamond = GameStatic.Diamond + 20;
					Firebase.Analytics.FirebaseAnalytics.LogEvent ("GiftVideoSuccess", "Successful", 1);
				}

				if (adState.Equals("incentivized_result_incomplete")) {
					if (Application.systemLanguage == SystemLanguage.Vietnamese) { 
						MNPopup popup = new MNPopup ("Lỗi", "Không hoàn thành Video! Xin thử lại!");
						popup.AddAction ("Ok", delegate() { });
						popup.AddDismissListener(delegate () { });
						popup.Show ();
					} else {
						MNPopup popup = new MNPopup ("Opps", "Not completed Ads! Please try again!");
						popup.AddAction ("Ok", delegate() { });
						popup.AddDismissListener(delegate () { });
						popup.Show ();
					}
				}
			};

			// The listener is registered before Show so it can receive the result of this display.
			HZIncentivizedAd.SetDisplayListener (listener);

			HZIncentivizedAd.Show ();
			LoadUnityAds ();
		} else {
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("GiftVideoFail", "Failed", 1);

			if (Application.systemLanguage == SystemLanguage.Vietnamese) { 
				MNPopup popup = new MNPopup ("Lỗi", "Không thể nhận video. Xin quay lại sau!");
				popup.AddAction ("Ok", delegate() { });
				popup.AddDismissListener(delegate () { });
				popup.Show ();
			} else {
				MNPopup popup = new MNPopup ("Opps", "Faild to load ads! Please try again later!");
				popup.AddAction ("Ok", delegate() { });
				popup.AddDismissListener(delegate () { });
				popup.Show ();
			}
			// Starts a new fetch so a later call may find an ad ready.
			LoadUnityAds();


		}
	}
}

/*
 * Signs the player in with Facebook, the Unity Social API (Google) or as a guest. For the first
 * two it looks up the server save by user ID. It either restores GameStatic from that save or
 * uploads the current local state as a new record, then loads the "map" scene. Login state is
 * shared with SceneMenu through the static _userID and the "login" PlayerPrefs key.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

public class SocialLoginController : MonoBehaviour
{
	public GameObject _loadingDialog;
    /// <summary>
    /// Static, so SceneMenu reads it directly. "Default" is the no-login value, and GetDataUser
    /// resets it to "Default" on a network error.
    /// </summary>
    public static string _userID = "Default";
    public static string _avatar = string.Empty;
    #region Login Facebook

    public void LoginWithFacebook()
    {
        // Requests these read permissions; the result arrives in AuthCallback.
        FB.LogInWithReadPermissions(new List<string>() { "public_profile", "email", "user_friends" }, AuthCallback);
    }


    public void LoginWithGoogle()
    {
        // On success it shows the loading dialog, stores the Social user ID, saves login mode 2
        // and fetches the server save. On failure a popup appears whose Ok and dismiss handlers do
        // nothing else.
        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
				_loadingDialog.SetActive(true);
				_userID = Social.localUser.id;
                PlayerPrefs.SetInt("login", 2);
                DownloadDataFromServer(_userID);
            }
            else
            {
                MNPopup popup = new MNPopup("Login Failed", "Please check your connection and try again!");

                popup.AddAction("Ok", () => { });

                popup.AddDismissListener(() => { });

                popup.Show();
            }
        });
    }

    private void AuthCallback(ILoginResult result)
    {
        // It checks FB.IsLoggedIn rather than the fields of result, then takes the user ID from
        // the current access token.
        if (FB.IsLoggedIn)
        {
			_loadingDialog.SetActive(true);
            // AccessToken class will have session details
            Facebook.Unity.AccessToken accessToken = AccessToken.CurrentAccessToken;
            _userID = accessToken.UserId;
            Debug.Log(_userID + "ID");
            PlayerPrefs.SetInt("login", 1);
            DownloadDataFromServer(_userID);
        }
		else
        {
            MNPopup popup = new MNPopup("Login Failed", "Please login to sync other devices!");

            popup.AddAction("Ok", () => { });

            popup.AddDismissListener(() => { });

            popup.Show();
        }
    }

    /// <summary>
    /// A guest login makes no server call: it saves mode 3 and loads "map" with the GameStatic
    /// values already on the device.
    /// </summary>
    public void LoginWithGuest()
    {
        PlayerPrefs.SetInt("login", 3);
        SceneManager.LoadScene("map");
    }



    #endregion


    private void DownloadDataFromServer(string userID)
    {
        StartCoroutine(GetDataUser(userID));
    }

    public void CloseLoginDialog()
    {

        // Deactivates the GameObject this controller sits on.
        this.gameObject.SetActive(false);
    }


    /// <summary>
    /// POSTs a form holding a CreateUserData field with an empty value, the user ID, the JSON save
    /// and the app version.
    /// </summary>
    private IEnumerator CreateUser(string jsonData, string userID, string version)
    {
        WWWForm form = new WWWForm();
        form.AddField("CreateUserData", "");
        form.AddField("userID", userID);
        form.AddField("DataJson", jsonData);
        form.AddField("VersionData", version);

        string uploadUrl = "https://savedata.example/FrontierWar/SaveDataUser.php";
        WWW w = new WWW(uploadUrl, form);

        yield return w;

        // On failure the loading dialog is hidden and a popup appears, but _userID keeps its
        // value. On success the response body is only logged before "map" loads.
        if (w.error != null)
        {
            Debug.Log(w.error);
            _loadingDialog.SetActive(false);
            MNPopup popup = new MNPopup("Login Failed", "Please check your connection and try again!");
            popup.AddAction("Ok", () => { });
            popup.AddDismissListener(() => { });
            popup.Show();
        }
        else
        {
            SceneManager.LoadScene("map");

            Debug.Log("Tao user thanh cong" + w.text);
        }
    }

    private IEnumerator GetDataUser(string userID)
    {
        // The user ID is appended to the GetUserData query string.
        string uploadUrl = "https://savedata.example/FrontierWar/SaveDataUser.php?GetUserData&userID=" + userID;
        WWW w = new WWW(uploadUrl);       // gửi & chờ lấy dữ liệu

        yield return w;

        // The reply has three outcomes: a network error, the text "0" meaning the server has no
        // record, or a JSON save body.
        if (w.error != null)
        {
            Debug.Log(w.error);
            _userID = "Default";
            _loadingDialog.SetActive(false);
            MNPopup popup = new MNPopup("Login Failed", "Please check your connection and try again!");
            popup.AddAction("Ok", () => { });
            popup.AddDismissListener(() => { });
            popup.Show();
        }
        else if (w.text == "0")
        {
            // This field list must match UserSaveData and the copy-back in the else branch below;
            // a new saved value needs all three updated.
            string json = JsonUtility.ToJson(new UserSaveData
            {
                DaySaved = GameStatic.DaySaved,
                heroSelected = GameStatic.heroSelected,
                Vip = GameStatic.Vip,
                Diamond = GameStatic.Diamond,
                diamondIAPCount = GameStatic.diamondIAPCount,
                Star = GameStatic.Star,
                Potion = GameStatic.Potion,

                StagePrefs = GameStatic.StagePrefs,
                HeroPrefs = GameStatic.HeroPrefs,
                SoldierPrefs = GameStatic.SoldierPrefs,
                SkillPrefs = GameStatic.SkillPrefs,
                ItemBagPrefs = GameStatic.ItemBagPrefs,
                SeedPrefs = GameStatic.SeedPrefs,
                AchievementPrefs = GameStatic.AchievementPrefs,
                DailyAchievementPrefs = GameStatic.DailyAchievementPrefs,
                // Tracking
                TrackingEnemiesDestroyed = GameStatic.TrackingEnemiesDestroyed,
                TrackingEnemiesDestroyedBySoldier = GameStatic.TrackingEnemiesDestroyedBySoldier,
                TrackingEnemiesDestroyedByTower = GameStatic.TrackingEnemiesDestroyedByTower,
                TrackingEnemiesDestroyedByHero = GameStatic.TrackingEnemiesDestroyedByHero,
                TrackingTowerDestroyed = GameStatic.TrackingTowerDestroyed,
                TrackingHeroUpgrade = GameStatic.TrackingHeroUpgrade,
                TrackingStarEarned = GameStatic.TrackingStarEarned,
                TrackingBossDestroyed = GameStatic.TrackingBossDestroyed,
                TrackingGoldEarned = GameStatic.TrackingGoldEarned,
                TrackingCastleUpgrade = GameStatic.TrackingCastleUpgrade,
                TrackingWined = GameStatic.TrackingWined,
                TrackingLosed = GameStatic.TrackingLosed,
                // Tracking daily
                TrackingDailySoldierCalled = GameStatic.TrackingDailySoldierCalled,
                TrackingDailyUsedItemMap = GameStatic.TrackingDailyUsedItemMap,
                TrackingDailyUsedSkillMap = GameStatic.TrackingDailyUsedSkillMap,
                TrackingDailyVideoWatched = GameStatic.TrackingDailyVideoWatched,
                TrackingDailyWined = GameStatic.TrackingDailyWined,

                // Vip
                vipExpire = GameStatic.vipExpire,
                DayViking = GameStatic.DayViking,


                // Tut
                Tutorials = GameStatic.Tutorials,

                blockUser = GameStatic.blockUser,
                countInappMoney = GameStatic.countInappMoney, 
                isLoginPVP = GameStatic.isLoginPVP
            });
            Debug.Log("sabhasb");
            // The local progress becomes the account's server record, and "map" loads only if that
            // upload succeeds.
            StartCoroutine(CreateUser(json, userID, Application.version));
        }
        else
        {
            Debug.Log("Lay du lieu thanh cong" + w.text);

            // JsonUtility.FromJson builds a new object, and fields missing from the JSON keep
            // their defaults; those defaults then overwrite GameStatic too.
            UserSaveData userData = JsonUtility.FromJson<UserSaveData>(w.text);

            GameStatic.DaySaved = userData.DaySaved;
            GameStatic.heroSelected = userData.heroSelected;
            GameStatic.Vip = userData.Vip;
            GameStatic.Diamond = userData.Diamond;
            GameStatic.diamondIAPCount = userData.diamondIAPCount;
            GameStatic.Star = userData.Star;
            GameStatic.Potion = userData.Potion;
            GameStatic.StagePrefs = userData.StagePrefs;
            GameStatic.HeroPrefs = userData.HeroPrefs;
            GameStatic.SoldierPrefs = userData.SoldierPrefs;
            GameStatic.SkillPrefs = userData.SkillPrefs;
            GameStatic.ItemBagPrefs = userData.ItemBagPrefs;
            GameStatic.SeedPrefs = userData.SeedPrefs;
            GameStatic.AchievementPrefs = userData.AchievementPrefs;
            GameStatic.DailyAchievementPrefs = userData.DailyAchievementPrefs;
            // tracking
            GameStatic.TrackingEnemiesDestroyed = userData.TrackingEnemiesDestroyed;
            GameStatic.TrackingEnemiesDestroyedBySoldier = userData.TrackingEnemiesDestroyedBySoldier;
            GameStatic.TrackingEnemiesDestroyedByTower = userData.TrackingEnemiesDestroyedByTower;
            GameStatic.TrackingEnemiesDestroyedByHero = userData.TrackingEnemiesDestroyedByHero;
            GameStatic.TrackingTowerDestroyed = userData.TrackingTowerDestroyed;
            GameStatic.TrackingHeroUpgrade = userData.TrackingHeroUpgrade;
            GameStatic.TrackingStarEarned = userData.TrackingStarEarned;
            GameStatic.TrackingBossDestroyed = userData.TrackingBossDestroyed;
            GameStatic.TrackingGoldEarned = userData.TrackingGoldEarned;
            GameStatic.TrackingCastleUpgrade = userData.TrackingCastleUpgrade;
            GameStatic.TrackingWined = userData.TrackingWined;
            GameStatic.TrackingLosed = userData.TrackingLosed;
            // Tracking daily
            GameStatic.TrackingDailySoldierCalled = userData.TrackingDailySoldierCalled;
            GameStatic.TrackingDailyUsedItemMap = userData.TrackingDailyUsedItemMap;
            GameStatic.TrackingDailyUsedSkillMap = userData.TrackingDailyUsedSkillMap;
            GameStatic.TrackingDailyVideoWatched = userData.TrackingDailyVideoWatched;
            GameStatic.TrackingDailyWined = userData.TrackingDailyWined;

            // Vip
            GameStatic.vipExpire = userData.vipExpire;
            GameStatic.DayViking = userData.DayViking;
            GameStatic.Tutorials = userData.Tutorials;
            GameStatic.blockUser = userData.blockUser;
            GameStatic.countInappMoney = userData.countInappMoney;
            GameStatic.isLoginPVP = userData.isLoginPVP;

            // The scene loads only after every value has been copied into GameStatic.
            SceneManager.LoadScene("map");
        }
    }

}
/// <summary>
/// A serializable snapshot of GameStatic used for the server save. JsonUtility uses field names as
/// JSON keys, so renaming a field stops old saves from filling it.
/// </summary>
[System.Serializable]
public class UserSaveData
{
    // attribute of Game
    public ObscuredInt DaySaved;
    public ObscuredInt heroSelected;
    public ObscuredInt Vip;
    public ObscuredInt Diamond;
    public ObscuredInt diamondIAPCount;
    public int Star;
    public ObscuredInt Potion;

    public StagePrefs[] StagePrefs;
    public HeroPrefs[] HeroPrefs;
    public SoldierPrefs[] SoldierPrefs;
    public SkillPrefs[] SkillPrefs;
    public ItemBagPrefs[] ItemBagPrefs;
    public SeedPrefs[] SeedPrefs;
    public AchievementPrefs[] AchievementPrefs;
    public DailyAchievementPrefs[] DailyAchievementPrefs;


    public int TrackingEnemiesDestroyed;
    public int TrackingEnemiesDestroyedBySoldier;
    public int TrackingEnemiesDestroyedByTower;
    public int TrackingEnemiesDestroyedByHero;
    public int TrackingTowerDestroyed;
    public int TrackingHeroUpgrade;
    public int TrackingStarEarned;
    public int TrackingBossDestroyed;
    public int TrackingGoldEarned;
    public int TrackingCastleUpgrade;
    public int TrackingWined;
    public int TrackingLosed;

    public int TrackingDailySoldierCalled;
    public int TrackingDailyUsedItemMap;
    public int TrackingDailyUsedSkillMap;
    public int TrackingDailyVideoWatched;
    public int TrackingDailyWined;

    public ObscuredInt vipExpire;
    public ObscuredInt DayViking;
    public int[] Tutorials;

    public ObscuredInt blockUser;
    public float countInappMoney;
    public int isLoginPVP;
}

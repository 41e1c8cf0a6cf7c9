/*
 * Keeps one persistent component that loads and saves the game state held in GameStatic, using
 * ObscuredPrefs and PlayerPrefsX, and uploads it to a game server. On the first launch it writes
 * the current GameStatic values and sets a first-game marker; every later launch reads all values
 * back in LoadGame. Saves run after each scene load other than "loadingFirst" and "menu", on pause
 * outside those scenes, and on quit; loading "map" also posts the full save and a smaller PVP
 * subset. Keys and scalar values pass through Xxtea.Encrypt when saved and Xxtea.Decrypt when
 * loaded, and object arrays are stored element by element as JSON strings.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using Random = UnityEngine.Random;
using System.Text;

public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance that runs Awake; any later copy destroys itself, so this always
    /// refers to the surviving object.
    /// </summary>
    public static DataManager Instance { get; private set; }

    private void Awake()
    {
        // The first instance survives scene changes. A duplicate destroys its GameObject and
        // returns before GameLaunch, so saved data is loaded only once per run.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != Instance)
        {
            Destroy(gameObject);
            return;
        }
        // GameLaunch runs in Awake, so GameStatic is filled before Start runs on objects loaded
        // with this one.
        GameLaunch();
    }

    private void Start()
    {
        // English is set on every start; GameStatic.language becomes VN only when the system
        // language code is exactly "VI".
        GameStatic.language = EnumID.Language.EN;

        var language = LanguageUtils.Get2LetterISOCodeFromSystemLanguage();

        if (language == "VI")
        {
            GameStatic.language = EnumID.Language.VN;
        }
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so a destroyed duplicate stops getting scene
        // events and the handler is not left attached twice.
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    private void GameLaunch()
    {
        // A missing marker key means no save exists yet. SaveGame then writes whatever GameStatic
        // holds now, so every key LoadGame reads exists from the second launch on.
        if (!ObscuredPrefs.HasKey(Xxtea.Encrypt("FirstGame")))
        {
            SaveGame();
            SaveTutorial();
            // blockUser is set after SaveGame has run, so the stored value changes only at the
            // next save (scene load, pause or quit).
            if(GameStatic.Diamond != 0)
            {
                GameStatic.blockUser = 1;
            }
            // The marker is written last; if the app stops before this line, the next launch is
            // treated as a first launch again.
            ObscuredPrefs.SetInt(Xxtea.Encrypt("FirstGame"), 1);
        }
        else
        {
            LoadGame();
        }
    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        // Saving is skipped only in "loadingFirst" and "menu"; any other scene load writes both
        // game data and tutorials.
        if (scene.name != "loadingFirst" && scene.name != "menu")
        {
            SaveGame();
            SaveTutorial();
        }        

        if (scene.name == "map")
        {            
            // Runs after the save above, since "map" is not excluded, and sends whatever
            // SocialLoginController._userID holds at that moment.
            UploadData(SocialLoginController._userID);
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Only pausing, not resuming, saves, with the same scene exclusions as
        // OnLevelFinishedLoading.
        if(pauseStatus)
        {
            if (SceneManager.GetActiveScene().name != "menu")
            {
                if(SceneManager.GetActiveScene().name != "loadingFirst")
                {
                    SaveGame();
                    SaveTutorial();
                }
            }
        }       
    }

    void OnApplicationQuit()
    {
        // Unlike pause and scene load, quitting saves in every scene, including "menu" and
        // "loadingFirst".
        SaveGame();
        SaveTutorial();
    }

    /// <summary>
    /// Reverses SaveGame key by key: each key is encrypted the same way, the stored string is
    /// decrypted and parsed with Convert.ToInt32, which throws if the text is not an integer, and
    /// an exception here leaves the values after it unloaded.
    /// </summary>
    public void LoadGame()
    {
        GameStatic.DaySaved = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("DaySaved"))));
        GameStatic.heroSelected = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("HeroSelected"))));
        GameStatic.Vip = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("VIP"))));
        GameStatic.Diamond = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("Diamond"))));
        GameStatic.diamondIAPCount = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("diamondIAPCount"))));
        GameStatic.Star = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("Star"))));
        GameStatic.Potion = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("Potion"))));
        // Each array was stored as one encrypted JSON string per element; JsonToObjectsArray
        // decrypts and parses them in order, giving an array of the same length.
        GameStatic.StagePrefs = JsonToObjectsArray<StagePrefs>(PlayerPrefsX.GetStringArray(Xxtea.Encrypt("StagePrefs")));
        GameStatic.HeroPrefs = JsonToObjectsArray<HeroPrefs>(PlayerPrefsX.GetStringArray(Xxtea.Encrypt("HeroPrefs")));
        GameStatic.SoldierPrefs = JsonToObjectsArray<SoldierPrefs>(PlayerPrefsX.GetStringArray(Xxtea.Encrypt("SoldierPrefs")));
        GameStatic.SkillPrefs = JsonToObjectsArray<SkillPrefs>(PlayerPrefsX.GetStringArray(Xxtea.Encrypt("SkillPrefs")));
        GameStatic.ItemBagPrefs = JsonToObjectsArray<ItemBagPrefs>(PlayerPrefsX.GetStringArray(Xxtea.Encrypt("ItemBagPrefs")));
        GameStatic.SeedPrefs = JsonToObjectsArray<SeedPrefs>(PlayerPrefsX.GetStringArray(Xxtea.Encrypt("SeedPrefs")));
        GameStatic.AchievementPrefs = JsonToObjectsArray<AchievementPrefs>(PlayerPrefsX.GetStringArray(Xxtea.Encrypt("AchievementPrefs")));
        GameStatic.DailyAchievementPrefs = JsonToObjectsArray<DailyAchievementPrefs>(PlayerPrefsX.GetStringArray(Xxtea.Encrypt("DailyAchievementPrefs")));
        // The two sale arrays use plain keys with no Xxtea step, matching how SaveGame writes
        // them.
        GameStatic._packageSale = PlayerPrefsX.GetIntArray("_packageSale");
        GameStatic._valuesSale = PlayerPrefsX.GetIntArray("_valuesSale");

        GameStatic.TrackingEnemiesDestroyed = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("TrackingEnemiesDestroyed"))));
        GameStatic.TrackingEnemiesDestroyedBySoldier = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("TrackingEnemiesDestroyedBySoldier"))));
        GameStatic.TrackingEnemiesDestroyedByTower = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("TrackingEnemiesDestroyedByTower"))));
        GameStatic.TrackingEnemiesDestroyedByHero = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("TrackingEnemiesDestroyedByHero"))));
        GameStatic.TrackingTowerDestroyed = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("TrackingTowerDestroyed"))));
        GameStatic.TrackingHeroUpgrade = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("TrackingHeroUpgrade"))));
        GameStatic.TrackingStarEarned = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("TrackingStarEarned"))));
        GameStatic.TrackingBossDestroyed = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("TrackingBossDestroyed"))));
        GameStatic.TrackingGoldEarned = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("TrackingGoldEarned"))));
        GameStatic.TrackingCastleUpgrade = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("TrackingCastleUpgrade"))));
        GameStatic.TrackingWined = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("TrackingWined"))));
        GameStatic.TrackingLosed = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("TrackingLosed"))));

        GameStatic.rate = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("rate"))));
        GameStatic.coutAds = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("coutAds"))));

        GameStatic.TrackingDailySoldierCalled = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("TrackingDailySoldierCalled"))));
        GameStatic.TrackingDailyUsedItemMap = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("TrackingDailyUsedItemMap"))));
        GameStatic.TrackingDailyUsedSkillMap = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("TrackingDailyUsedSkillMap"))));
        GameStatic.TrackingDailyVideoWatched = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("TrackingDailyVideoWatched"))));
        GameStatic.TrackingDailyWined = Convert.ToInt32(Xxtea.Decrypt(ObscuredPrefs.GetString(Xxtea.Encrypt("TrackingDailyWined"))));

        // These values use plain keys and ObscuredPrefs typed getters instead of encrypted
        // strings; the key names must match those in SaveGame exactly.
        SocialLoginController._userID = ObscuredPrefs.GetString("userID");
        GameStatic.vipExpire = ObscuredPrefs.GetInt("VIPExpire");
        GameStatic.DayViking = ObscuredPrefs.GetInt("DayViking");
        GameStatic.blockUser = ObscuredPrefs.GetInt("blockUser");
        GameStatic.countInappMoney = ObscuredPrefs.GetFloat("countInappMoney");
        GameStatic.isLoginPVP = ObscuredPrefs.GetInt("isLoginPVP");
        
        // Tutorials and the VIP dates are read last, through their own helpers.
        LoadTutorial();
        LoadDayVIP();
    }

    /// <summary>
    /// Writes the same keys LoadGame reads. A value added here also needs its read in LoadGame, and
    /// a field in UserSaveData if it should be uploaded.
    /// </summary>
    public void SaveGame()
    {
        ObscuredPrefs.SetString(Xxtea.Encrypt("DaySaved"), Xxtea.Encrypt(GameStatic.DaySaved.ToString()));
        ObscuredPrefs.SetString(Xxtea.Encrypt("HeroSelected"), Xxtea.Encrypt(GameStatic.heroSelected.ToString()));
        ObscuredPrefs.SetString(Xxtea.Encrypt("VIP"), Xxtea.Encrypt(GameStatic.Vip.ToString()));
        ObscuredPrefs.SetString(Xxtea.Encrypt("Diamond"), Xxtea.Encrypt(GameStatic.Diamond.ToString()));
        ObscuredPrefs.SetString(Xxtea.Encrypt("diamondIAPCount"), Xxtea.Encrypt(GameStatic.diamondIAPCount.ToString()));
        ObscuredPrefs.SetString(Xxtea.Encrypt("Star"), Xxtea.Encrypt(GameStatic.Star.ToString()));
        ObscuredPrefs.SetString(Xxtea.Encrypt("Potion"), Xxtea.Encrypt(GameStatic.Potion.ToString()));
        // GameStatic arrays must not be null here, since ObjectsToJsonArray reads their Length.
        PlayerPrefsX.SetStringArray(Xxtea.Encrypt("StagePrefs"), ObjectsToJsonArray(GameStatic.StagePrefs));
        PlayerPrefsX.SetStringArray(Xxtea.Encrypt("HeroPrefs"), ObjectsToJsonArray(GameStatic.HeroPrefs));
        PlayerPrefsX.SetStringArray(Xxtea.Encrypt("SoldierPrefs"), ObjectsToJsonArray(GameStatic.SoldierPrefs));
        PlayerPrefsX.SetStringArray(Xxtea.Encrypt("SkillPrefs"), ObjectsToJsonArray(GameStatic.SkillPrefs));
        PlayerPrefsX.SetStringArray(Xxtea.Encrypt("ItemBagPrefs"), ObjectsToJsonArray(GameStatic.ItemBagPrefs));
        PlayerPrefsX.SetStringArray(Xxtea.Encrypt("SeedPrefs"), ObjectsToJsonArray(GameStatic.SeedPrefs));
        PlayerPrefsX.SetStringArray(Xxtea.Encrypt("AchievementPrefs"), ObjectsToJsonArray(GameStatic.AchievementPrefs));
        PlayerPrefsX.SetStringArray(Xxtea.Encrypt("DailyAchievementPrefs"), ObjectsToJsonArray(GameStatic.DailyAchievementPrefs));
        PlayerPrefsX.SetIntArray("_packageSale", GameStatic._packageSale);
        PlayerPrefsX.SetIntArray("_valuesSale", GameStatic._valuesSale);
        ObscuredPrefs.SetString(Xxtea.Encrypt("TrackingEnemiesDestroyed"), Xxtea.Encrypt(GameStatic.TrackingEnemiesDestroyed.ToString()));
        ObscuredPrefs.SetString(Xxtea.Encrypt("TrackingEnemiesDestroyedBySoldier"), Xxtea.Encrypt(GameStatic.TrackingEnemiesDestroyedBySoldier.ToString()));
        ObscuredPrefs.SetString(Xxtea.Encrypt("TrackingEnemiesDestroyedByTower"), Xxtea.Encrypt(GameStatic.TrackingEnemiesDestroyedByTower.ToString()));
        ObscuredPrefs.SetString(Xxtea.Encrypt("TrackingEnemiesDestroyedByHero"), Xxtea.Encrypt(GameStatic.TrackingEnemiesDestroyedByHero.ToString()));
        ObscuredPrefs.SetString(Xxtea.Encrypt("TrackingTowerDestroyed"), Xxtea.Encrypt(GameStatic.TrackingTowerDestroyed.ToString()));
        ObscuredPrefs.SetString(Xxtea.Encrypt("TrackingHeroUpgrade"), Xxtea.Encrypt(GameStatic.TrackingHeroUpgrade.ToString()));
        ObscuredPrefs.SetString(Xxtea.Encrypt("TrackingStarEarned"), Xxtea.Encrypt(GameStatic.TrackingStarEarned.ToString()));
        ObscuredPrefs.SetString(Xxtea.Encrypt("TrackingBossDestroyed"), Xxtea.Encrypt(GameStatic.TrackingBossDestroyed.ToString()));
        ObscuredPrefs.SetString(Xxtea.Encrypt("TrackingGoldEarned"), Xxtea.Encrypt(GameStatic.TrackingGoldEarned.ToString()));
        ObscuredPrefs.SetString(Xxtea.Encrypt("TrackingCastleUpgrade"), Xxtea.Encrypt(GameStatic.TrackingCastleUpgrade.ToString()));
        ObscuredPrefs.SetString(Xxtea.Encrypt("TrackingWined"), Xxtea.Encrypt(GameStatic.TrackingWined.ToString()));
        ObscuredPrefs.SetString(Xxtea.Encrypt("TrackingLosed"), Xxtea.Encrypt(GameStatic.TrackingLosed.ToString()));

        ObscuredPrefs.SetString(Xxtea.Encrypt("rate"), Xxtea.Encrypt(GameStatic.rate.ToString()));
        ObscuredPrefs.SetString(Xxtea.Encrypt("coutAds"), Xxtea.Encrypt(GameStatic.coutAds.ToString()));

        ObscuredPrefs.SetString(Xxtea.Encrypt("TrackingDailySoldierCalled"), Xxtea.Encrypt(GameStatic.TrackingDailySoldierCalled.ToString()));
        ObscuredPrefs.SetString(Xxtea.Encrypt("TrackingDailyUsedItemMap"), Xxtea.Encrypt(GameStatic.TrackingDailyUsedItemMap.ToString()));
        ObscuredPrefs.SetString(Xxtea.Encrypt("TrackingDailyUsedSkillMap"), Xxtea.Encrypt(GameStatic.TrackingDailyUsedSkillMap.ToString()));
        ObscuredPrefs.SetString(Xxtea.Encrypt("TrackingDailyVideoWatched"), Xxtea.Encrypt(GameStatic.TrackingDailyVideoWatched.ToString()));
        ObscuredPrefs.SetString(Xxtea.Encrypt("TrackingDailyWined"), Xxtea.Encrypt(GameStatic.TrackingDailyWined.ToString()));

        // Plain keys and typed setters, matching the reads at the end of LoadGame.
        ObscuredPrefs.SetString("userID", SocialLoginController._userID);
        ObscuredPrefs.SetInt("VIPExpire", GameStatic.vipExpire);
        ObscuredPrefs.SetInt("DayViking", GameStatic.DayViking);
        ObscuredPrefs.SetInt("blockUser", GameStatic.blockUser);
        ObscuredPrefs.SetFloat("countInappMoney", GameStatic.countInappMoney);
        ObscuredPrefs.SetInt("isLoginPVP", GameStatic.isLoginPVP);
    }

    /// <summary>
    /// Builds the full save from GameStatic, serializes it with JsonUtility without the Xxtea step
    /// used locally, and starts two independent uploads whose completion order is not fixed. rate,
    /// coutAds and the sale arrays are not part of this payload.
    /// </summary>
    private void UploadData(string userId)
    {
        var dataSave = JsonUtility.ToJson(new UserSaveData()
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
            TrackingDailySoldierCalled = GameStatic.TrackingDailySoldierCalled,
            TrackingDailyUsedItemMap = GameStatic.TrackingDailyUsedItemMap,
            TrackingDailyUsedSkillMap = GameStatic.TrackingDailyUsedSkillMap,
            TrackingDailyVideoWatched = GameStatic.TrackingDailyVideoWatched,
            TrackingDailyWined = GameStatic.TrackingDailyWined,
            vipExpire = GameStatic.vipExpire,
            DayViking = GameStatic.DayViking,
            Tutorials = GameStatic.Tutorials,
            blockUser = GameStatic.blockUser,
            countInappMoney = GameStatic.countInappMoney,
            isLoginPVP = GameStatic.isLoginPVP
        });

        // Both requests carry the same userId and Application.version as the data version.
        StartCoroutine(UploadDataUser(dataSave, userId, Application.version));
        Debug.Log(userId);

        // The PVP payload holds only the hero, soldier, skill, item-bag and seed arrays from the
        // full save.
        var dataSaveHeroPVP = JsonUtility.ToJson(new UserSavePVPData()
        {
            HeroPrefs = GameStatic.HeroPrefs,
            SoldierPrefs = GameStatic.SoldierPrefs,
            SkillPrefs = GameStatic.SkillPrefs,
            ItemBagPrefs = GameStatic.ItemBagPrefs,
            SeedPrefs = GameStatic.SeedPrefs
        });
        StartCoroutine(UploadDataUserPVP(dataSaveHeroPVP, userId, Application.version));
    }

    /// <summary>
    /// Posts a form whose first field is an empty SetUserData entry, the only field that differs
    /// from the other two upload coroutines, which use the same address. The result is only logged:
    /// nothing retries, and callers get no result.
    /// </summary>
    IEnumerator UploadDataUser(string jsonData, string userID, string version)
    {
        var form = new WWWForm();

        form.AddField("SetUserData", string.Empty);
        form.AddField("userID", userID);
        form.AddField("DataJson", jsonData);
        form.AddField("VersionData", version);


        var uploadUrl = "https://gameserver.example/FrontierWar/SaveDataUser.php";

        var w = new WWW(uploadUrl, form);

        yield return w;
        // A non-null error marks a failed request; on success the response text is logged.
        if (w.error != null)
        {
            Debug.Log(w.error);
        }
        else
        {
            Debug.Log("Upload data thanh cong" + w.text);
        }
    }

    /// <summary>
    /// Same request as UploadDataUser, except that the empty field is SetUserDataPVP.
    /// </summary>
    IEnumerator UploadDataUserPVP(string jsonData, string userID, string version)
    {
        var form = new WWWForm();

        form.AddField("SetUserDataPVP", string.Empty);
        form.AddField("userID", userID);
        form.AddField("DataJson", jsonData);
        form.AddField("VersionData", version);


        var uploadUrl = "https://gameserver.example/FrontierWar/SaveDataUser.php";

        var w = new WWW(uploadUrl, form);

        yield return w;
        if (w.error != null)
        {
            Debug.Log(w.error);
        }
        else
        {
            Debug.Log("Upload data thanh cong" + w.text);
        }
    }

    /// <summary>
    /// power is optional, so one coroutine serves both SetFormationTeam overloads; the power field
    /// is added to the form only when a value is given.
    /// </summary>
    IEnumerator UploadFormationPVP(string jsonData, string userID, string version, int? power = null)
    {
        var form = new WWWForm();

        form.AddField("SetFormationPVP", string.Empty);
        form.AddField("userID", userID);
        form.AddField("DataJson", jsonData);
        form.AddField("VersionData", version);
        if (power != null)
        {
            // The cast unwraps the value checked just above.
            form.AddField("power", (int)power);
        }

        var uploadUrl = "https://gameserver.example/FrontierWar/SaveDataUser.php";
        var w = new WWW(uploadUrl, form);

        yield return w;
        if (w.error != null)
        {
            Debug.Log(w.error);
        }
        else
        {
            Debug.Log("Upload data thanh cong" + w.text);
        }
    }

    /// <summary>
    /// Overload without power; the form is sent without a power field.
    /// </summary>
    public void SetFormationTeam(string jsonData, string userID, string version)
    {
        StartCoroutine(UploadFormationPVP(jsonData, userID, version));
    }

    /// <summary>
    /// The formation with the team's power, which the ranking uses.
    /// </summary>
    public void SetFormationTeam(string jsonData, int power, string userID, string version)
    {
        // The int power becomes the optional argument, so this request always includes the power
        // field.
        StartCoroutine(UploadFormationPVP(jsonData, userID, version, power));
    }

    /// <summary>
    /// Called next to SaveGame at every save point, under its own encrypted "Tutorials" key.
    /// </summary>
    public void SaveTutorial()
    {
        PlayerPrefsX.SetIntArray(Xxtea.Encrypt("Tutorials"), GameStatic.Tutorials);
    }

    private void LoadTutorial()
    {
        // Only called from LoadGame, so tutorials are read only on launches that are not the
        // first.
        GameStatic.Tutorials = PlayerPrefsX.GetIntArray(Xxtea.Encrypt("Tutorials"));
    }

    /// <summary>
    /// Both VIP dates get the same moment. ToLongDateString keeps only the date, so after a reload
    /// both come back as the start of that day, with the time of day lost.
    /// </summary>
    public void SaveDayVIP(DateTime now)
    {
        GameStatic.DayVIP = now;
        GameStatic.DayVipPurchase = now;
        ObscuredPrefs.SetString("DayVIP", GameStatic.DayVIP.ToLongDateString());
        ObscuredPrefs.SetString("DayVipPurchase", GameStatic.DayVipPurchase.ToLongDateString());
    }

    private void LoadDayVIP()
    {
        // A missing key leaves the current GameStatic value in place, so each date loads on its
        // own.
        if (ObscuredPrefs.HasKey("DayVIP")) GameStatic.DayVIP = DateTime.Parse(ObscuredPrefs.GetString("DayVIP"));

        if (ObscuredPrefs.HasKey("DayVipPurchase")) GameStatic.DayVipPurchase = DateTime.Parse(ObscuredPrefs.GetString("DayVipPurchase"));
    }

    /// <summary>
    /// JSON first, then Xxtea.Encrypt; JsonToObject below undoes the two steps in reverse order.
    /// </summary>
    private string ObjectToJson(object serializableObject)
    {
        return Xxtea.Encrypt(JsonUtility.ToJson(serializableObject));
    }

    private T JsonToObject<T>(string serialized)
    {
        return JsonUtility.FromJson<T>(Xxtea.Decrypt(serialized));
    }

    /// <summary>
    /// One string per element at the same index; an empty input gives an empty array.
    /// </summary>
    private string[] ObjectsToJsonArray(object[] serializableObjects)
    {
        var jsonArray = new string[serializableObjects.Length];

        for (var i = 0; i < serializableObjects.Length; i++)
        {
            jsonArray[i] = ObjectToJson(serializableObjects[i]);
        }

        return jsonArray;
    }

    /// <summary>
    /// The output length always equals the input length, and each element is decrypted and parsed
    /// independently.
    /// </summary>
    private T[] JsonToObjectsArray<T>(string[] serialized)
    {
        var objectsArray = new T[serialized.Length];

        for (var i = 0; i < serialized.Length; i++)
        {
            objectsArray[i] = JsonToObject<T>(serialized[i]);
        }
        return objectsArray;
    }
}

/*
 * Lets the player name a kingdom and register a new PVP profile on the game server. SubmitName
 * checks the text field's length and characters, then starts GetLocalTime. GetLocalTime shows a
 * loading prefab and fetches location JSON for a country code and time zone. It then works out a
 * power score for a fixed one-hero, one-soldier starter formation and fills in a default avatar
 * address. Next it runs UploadDataUserPVP as a nested coroutine and waits on it, reading the
 * result from the uploadFailed field only after that wait; on success it flags the PVP data for
 * refresh and swaps this dialog for the PVP dialog.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DialogCreateNamePVP : MonoBehaviour
{
    public Text nameKingdom;
    public HeroItemBase heroItem;
    public SoldierItemBase soldierItem;
    public GameObject Loading;
    public GameObject dialogPVP;

    /// <summary>
    /// Written by UploadDataUserPVP when its request finishes and read by GetLocalTime after
    /// waiting on that coroutine; each upload overwrites it before it is read.
    /// </summary>
    private bool uploadFailed;

    /// <summary>
    /// Any one of these characters anywhere in the name rejects it; letters, digits, spaces and any
    /// character not listed here pass.
    /// </summary>
    private char[] specialCharacters = new[]{'[', ']','{','}','!','@','#','$','%','^','&','*','(', ')', '-', '+', '_', '=', '<', '>',
        '?', '`', '~', ':', ';', ',', '.', '/', '|','"', '\'', '\\'};
    private void OnEnable()
    {
        // Clears the field every time the dialog is shown, so a name typed earlier does not
        // survive closing and reopening.
        InitDialog();
    }

    private void InitDialog()
    {
        nameKingdom.text = string.Empty;
    }

    public void SubmitName()
    {
        // Bounds are inclusive: 3 to 25 characters pass, so "abc" is accepted, while "ab" or a
        // 26-character name shows the toast and returns before any network call.
        if (nameKingdom.text.ToCharArray().Length > 25 || nameKingdom.text.ToCharArray().Length < 3)
        {
            Utils.ShowToast("Name must be between 3 and 25 characters", 480, 50);
            return;
        }

        if (nameKingdom.text.IndexOfAny(specialCharacters) >= 0)
        {
            Utils.ShowToast("Name must not include special character", 480, 50);
            return;
        }
               
        // Reached only when both checks pass; all network work, the power calculation and the
        // upload happen inside this coroutine.
        StartCoroutine(GetLocalTime());
    }
    public void CloseDialog()
    {
        gameObject.SetActive(false);
    }
    IEnumerator GetLocalTime()
    {
        // The loading prefab is created before the first request and destroyed on every exit path
        // below, the error paths included.
        var loadingIns = Instantiate(Loading);
        string uploadUrl = "http://freegeoip.net/json/";

        WWW w = new WWW(uploadUrl);

        yield return w;

        // On a failed lookup nothing is uploaded and the dialog stays open.
        if(w.error != null)
        {
            Destroy(loadingIns);
            Utils.ShowToast("Have an error occurred please check your network connection and restart game", 480, 50);
            yield break;
        }

        var timeLocal = JsonUtility.FromJson<TimeLocalPVP>(w.text);

        string timeZone = string.Empty;

        // Absent fields fall back to empty strings, so the upload sends empty values instead of
        // null.
        if (timeLocal.time_zone != null) timeZone = timeLocal.time_zone;

        string countryCode = string.Empty;

        if (timeLocal.country_code != null)
        {
            countryCode = timeLocal.country_code;
        }

        // Power below comes from this starter formation. The levels of its first hero and first
        // soldier are read through GameStatic, and the base stats come from the heroItem and
        // soldierItem set in the inspector.
        var teamFormation = MakeTeamFormation();

        int power = 0;

        // Power
        #region Caculate Power

        int totalHpHero = Formula.CalcHpHero(heroItem.baseHp,
               heroItem.baseHpRatio, GameStatic.getHeroPref(teamFormation.heroFormation[0].m_ID).Level);

        int totalArmorHero = Formula.CalcArmorHero(heroItem.baseArmor, GameStatic.getHeroPref(teamFormation.heroFormation[0].m_ID).Level);
        int totalAtkHero = Formula.CalcAtkHero(heroItem.baseAtk, heroItem.baseAtkRatio,
            GameStatic.getHeroPref(teamFormation.heroFormation[0].m_ID).Level);

        // The selected seed boosts one stat and is added to the hero here and again to the soldier
        // below. Type 0 adds twice its level to attack, type 1 adds its level to armor, and type 2
        // adds 24 times its level to HP. Any other type, or no seed, adds nothing.
        var _seedPref = GameStatic.GetSeedPrefSelected();

        if (_seedPref != null)
        {
            switch (_seedPref.type)
            {
                case 0:
                    totalAtkHero += _seedPref.level*2;
                    break;
                case 1:
                    totalArmorHero += _seedPref.level;
                    break;
                case 2:
                    totalHpHero += _seedPref.level * 24;
                    break;
            }
        }

        // Power weights each stat: HP counts once, armor 22 times, attack 8 times. Example: HP
        // 500, armor 10, attack 30 gives 500 + 220 + 240 = 960; a type 2 seed at level 5 adds 120
        // HP and so 120 power.
        power += totalHpHero;
        power += (totalArmorHero * 22);
        power += (totalAtkHero * 8);

        int totalHpSoldier = Formula.CalcHpSoldier(soldierItem.baseHp, GameStatic.getSoldierPref(teamFormation.soldierFormation[0].m_ID).Level);
        int totalAtkSoldier = Formula.CalcAtkSoldier(soldierItem.baseAtk, GameStatic.getSoldierPref(teamFormation.soldierFormation[0].m_ID).Level);
        int totalArmorSoldier = Formula.CalcArmorSoldier(soldierItem.baseArmor, GameStatic.getSoldierPref(teamFormation.soldierFormation[0].m_ID).Level);

        if (_seedPref != null)
        {
            switch (_seedPref.type)
            {
                
                case 0:
                    totalAtkSoldier += _seedPref.level*2;
                    break;
                case 1:
                    totalArmorSoldier += _seedPref.level;
                    break;
                case 2:
                    totalHpSoldier += _seedPref.level*24;
                    break;
            }
        }

        // Soldier stats join the same total with the same weights, so the uploaded power is the
        // hero score plus the soldier score.
        power += totalHpSoldier;
        power += (totalArmorSoldier * 22);
        power += (totalAtkSoldier * 8);

        #endregion

        // The avatar is filled only while it is still empty. A 16-character user ID gets a picture
        // address built from that ID, any other non-empty ID gets a fixed icon address, and an
        // empty ID leaves the avatar empty. The value is stored back on SocialLoginController, and
        // the built address has no scheme, which PVPHistoryItem adds when loading it.
        if (SocialLoginController._userID.Length == 16 && SocialLoginController._avatar == string.Empty)
        {
            SocialLoginController._avatar = "graph.facebook.com/" + SocialLoginController._userID + "/picture?type=normal";
        }
        else
        {
            if(SocialLoginController._userID != string.Empty && SocialLoginController._avatar == string.Empty)
            {
                SocialLoginController._avatar = "http://game-server.example/FrontierWar/icon.png";
            }
        }

        // Yielding on the nested coroutine holds this one until the upload completes, which is
        // what makes uploadFailed valid on the next lines. History, rank reward and competitor go
        // up empty, with energy 5 and both flags at 0.
        yield return StartCoroutine(UploadDataUserPVP(SocialLoginController._userID, nameKingdom.text,
            SocialLoginController._avatar, countryCode,
           power, MakeInfoPlayer(), JsonUtility.ToJson(teamFormation), string.Empty, string.Empty, timeZone, string.Empty, 5, 0, 0, Application.version));

        Destroy(loadingIns);

        if(uploadFailed)
        {
            Utils.ShowToast("Have an error occurred please check your network connection and restart game", 480, 50);
            yield break;
        }

        // Set only after a successful upload; the PVP dialog is then shown and this one hidden.
        GameStatic.refreshPVP = 1;

        dialogPVP.SetActive(true);

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds the starter team of one hero and one soldier with fixed IDs; its JSON is the uploaded
    /// formation and also the source of the levels used for power.
    /// </summary>
    private TeamFormation MakeTeamFormation()
    {
        var listHeroes = new System.Collections.Generic.List<HeroFormation>();
        listHeroes.Add(new HeroFormation(90001));
        var listSoldier = new System.Collections.Generic.List<SoldierFormation>();
        listSoldier.Add(new SoldierFormation(61001));

        return new TeamFormation { heroFormation = listHeroes.ToArray(), soldierFormation = listSoldier.ToArray() };
    }

    /// <summary>
    /// Serialises the player's current hero, soldier, skill, item bag and seed data from GameStatic
    /// into one JSON string, sent as infoPlayer.
    /// </summary>
    private string MakeInfoPlayer()
    {
        var infoPlayerSave = new UserSavePVPData()
        {
            HeroPrefs = GameStatic.HeroPrefs,
            SoldierPrefs = GameStatic.SoldierPrefs,
            SkillPrefs = GameStatic.SkillPrefs,
            ItemBagPrefs = GameStatic.ItemBagPrefs,
            SeedPrefs = GameStatic.SeedPrefs
        };

        return JsonUtility.ToJson(infoPlayerSave);
    }

    /// <summary>
    /// Posts every profile field as a form to the save endpoint; integer arguments go through
    /// WWWForm's integer overload and are sent as text. Since a coroutine cannot return a value,
    /// success or failure is left in uploadFailed for the caller.
    /// </summary>
    IEnumerator UploadDataUserPVP(string userID, string _name, string avatar, string country, int power, string infoPlayer, string teamFormation, string pvpHistory, string rankReward,
        string timeZone, string competitor, int energy, int isBoss, int isBlock, string version)
    {
        var form = new WWWForm();
        form.AddField("CreateUserPVPData", string.Empty);
        form.AddField("idUser", userID);
        form.AddField("name", _name);
        form.AddField("avatar", avatar);
        form.AddField("country", country);
        form.AddField("power", power);
        form.AddField("infoPlayer", infoPlayer);
        form.AddField("teamFormation", teamFormation);
        form.AddField("pvpHistory", pvpHistory);
        form.AddField("rankReward", rankReward);
        form.AddField("timeZone", timeZone);
        form.AddField("competitor", competitor);
        form.AddField("energy", energy);
        form.AddField("isBoss", isBoss);
        form.AddField("isBlock", isBlock);
        form.AddField("version", version);

        string uploadUrl = "https://game-server.example/FrontierWar/SaveDataUser.php";

        WWW w = new WWW(uploadUrl, form);

        yield return w;

        // The caller reads this flag right after this coroutine ends; the log lines below do not
        // affect it.
        uploadFailed = w.error != null;

        if(w.error != null)
        {
            Debug.Log(w.error);
        }
        else
        {
            Debug.Log("Upload data thanh cong" + w.text);
        }

    }
}

/// <summary>
/// Data shape for JsonUtility: each public field takes the JSON value whose key matches its name,
/// so renaming a field stops it from being filled. Only country_code and time_zone are read by
/// GetLocalTime.
/// </summary>
[System.Serializable]
public class TimeLocalPVP
{
    public string ip;
    public string country_code;
    public string country_name;
    public string region_code;
    public string region_name;
    public string city;
    public string zip_code;
    public string time_zone;
    public string latitude;
    public string longitude;
    public string metro_code;
}

/*
 * Fills one row of the rank list from a PlayerInfomation: the name, rank and power texts are set
 * at once, while the avatar and the flag are downloaded by coroutines on this component and become
 * sprites when they arrive. The flag is chosen by finding the lowercased country code in
 * countryCodes and taking the flagNames entry at the same index, so the two arrays must keep the
 * same length and order.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the top rank list. countryCodes holds the country codes of the geo lookup in lower case,
/// flagNames the flag file of each; a country not listed shows "usa".
/// </summary>
public class TopRankPlayer : MonoBehaviour
{
    public static string[] countryCodes =
    {
        "us", "vn", "gb", "ca", "au", "de", "fr", "it", "es", "pt", "br", "mx", "ar", "ru", "ua", "pl", "nl", "be",
        "se", "no", "dk", "fi", "tr", "in", "id", "th", "my", "sg", "ph", "cn", "jp", "kr", "tw", "hk", "sa", "ae",
        "eg", "za"
    };
    public static string[] flagNames =
    {
        "usa", "vietnam", "uk", "canada", "australia", "germany", "france", "italy", "spain", "portugal", "brazil",
        "mexico", "argentina", "russia", "ukraine", "poland", "netherlands", "belgium", "sweden", "norway", "denmark",
        "finland", "turkey", "india", "indonesia", "thailand", "malaysia", "singapore", "philippines", "china", "japan",
        "southkorea", "taiwan", "hongkong", "saudiarabia", "uae", "egypt", "southafrica"
    };

    public Image avatar;
    public Image country;
    public Text _nameUser;
    public Text _rank;
    public Text _power;

    public void SetupTopRank(PlayerInfomation info)
    {
        string _avatarLink = info.avatar;
        if (_avatarLink.Contains("graph") && !_avatarLink.Contains("https"))
        {
            _avatarLink = "https://" + info.avatar;
        }
        StartCoroutine(SetAvatar(avatar, _avatarLink));
        GetFlag(country, info.country);
        _nameUser.text = info.name;
        _rank.text = info.rank;
        _power.text = info.power;
    }

    private void GetFlag(Image _country, string countryCode)
    {
        string flagName = string.Empty;
        for (int i = 0; i < countryCodes.Length; i++)
        {
            if (countryCode.ToLower() == countryCodes[i])
            {
                flagName = flagNames[i];
                break;
            }
        }
        // A code with no match, such as an empty one, shows the usa flag.
        if (flagName == string.Empty)
            flagName = "usa";
        StartCoroutine(SetAvatar(_country, "https://games.example/DemonWarrior/Flags/" + flagName + ".png"));
    }

    private IEnumerator SetAvatar(Image _avatar, string url)
    {
        WWW www = new WWW(url);
        yield return www;
        // The sprite covers the whole texture, and pivot (0,0) is its bottom-left corner.
        _avatar.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.0f, 0.0f));
    }
}

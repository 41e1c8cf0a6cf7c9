/*
 * Shows the leaderboard together with the current player's own profile row. On each activation
 * GetTopRank spawns a loading object and fills the profile from Dialog_PVP._playerInfoPVP. It then
 * requests the top 20 entries, rebuilds the list under posTopRank with one TopRankPlayer row per
 * entry, and removes the loading object. The close and reward buttons switch dialogs by activating
 * the target first and then deactivating this one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogTopRank : MonoBehaviour
{
    public GameObject _dialogPVP;
    public GameObject _loading;
    public GameObject _toprankPlayer;
    public Transform posTopRank;
    public Image avatar;
    public Image country;
    public Text _nameUser;
    public Text _rank;
    public Text _power;
    public GameObject _dialogRewardRank;
    void OnEnable()
    {
        // 20 is the number of leaderboard entries requested from the server on every activation.
        StartCoroutine(GetTopRank(20));
    }
    public void CloseDialog()
    {
        _dialogPVP.SetActive(true);
        gameObject.SetActive(false);
    }

    public void OpenRewardRankDialog()
    {
        _dialogRewardRank.SetActive(true);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Same avatar-link rule as the reward dialog: "graph" links without https get the scheme
    /// added. Both the avatar and flag downloads run in the background.
    /// </summary>
    private void SetUpPlayerInfo()
    {
        string _avatarLink = Dialog_PVP._playerInfoPVP.avatar;
        if (_avatarLink.Contains("graph") && !_avatarLink.Contains("https"))
        {
            _avatarLink = "https://" + Dialog_PVP._playerInfoPVP.avatar;
        }
        StartCoroutine(SetAvatar(avatar, _avatarLink));
        GetFlag(country, Dialog_PVP._playerInfoPVP.country);
        _nameUser.text = Dialog_PVP._playerInfoPVP.name;
        _rank.text = Dialog_PVP._playerInfoPVP.rank;
        _power.text = Dialog_PVP._playerInfoPVP.power;
    }
    /// <summary>
    /// Finds the flag name at the same index as the lower-cased code in TopRankPlayer.countryCodes,
    /// falling back to "usa" when none matches.
    /// </summary>
    private void GetFlag(Image _country, string countryCode)
    {
        string flagName = string.Empty;
        for (int i = 0; i < TopRankPlayer.countryCodes.Length; i++)
        {
            if (countryCode.ToLower() == TopRankPlayer.countryCodes[i])
            {
                flagName = TopRankPlayer.flagNames[i];
                break;
            }
        }
        if (flagName == string.Empty)
            flagName = "usa";
        StartCoroutine(SetAvatar(_country, "https://games.example/DemonWarrior/Flags/" + flagName + ".png"));
    }
    IEnumerator GetTopRank(int count)
    {
        GameObject loadingIns = Instantiate(_loading);
        SetUpPlayerInfo();
        string uploadUrl = "https://games.example/FrontierWar/PVPController.php?GetTop" + "&count=" + count;

        WWW w = new WWW(uploadUrl);
        yield return w;
        // An error leaves the old rows in place, and a reply of "0" only logs a message. Any other
        // reply is parsed as TopRank JSON.
        if (w.error != null)
        {
        }
        else if (w.text == "0")
        {
            Debug.Log("Khong lay duoc rank");
        }
        else
        {
            TopRank topRank = JsonUtility.FromJson<TopRank>(w.text);
            // Old rows are destroyed before new ones are added, so a refresh replaces the list
            // instead of appending to it.
            foreach (Transform child in posTopRank)
                Destroy(child.gameObject);
            for (int i = 0; i < topRank.topRank.Length; i++)
            {
                GameObject go = Instantiate(_toprankPlayer);
                // Position and scale are reset after parenting, because assigning parent keeps the
                // world transform.
                go.transform.parent = posTopRank;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.GetComponent<TopRankPlayer>().SetupTopRank(topRank.topRank[i]);
            }
        }

        Destroy(loadingIns);
    }
    private IEnumerator SetAvatar(Image avatar, string url)
    {

        WWW www = new WWW(url);
        yield return www;
        avatar.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.0f, 0.0f));
    }
}

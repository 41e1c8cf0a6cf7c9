/*
 * Shows the current player's PVP profile and a rank-reward button, and pays out the reward once
 * the server confirms the rank. Each time the object is enabled, a coroutine fills avatar, flag,
 * name, rank and power from the shared Dialog_PVP._playerInfoPVP record and sets the button sprite
 * and isCanReward from its isReward field. Pressing the button calls Reward, which posts the user
 * id to the server only while isCanReward is set. A nonzero rank in the reply adds diamonds and
 * PVP coins to GameStatic, opens a reward view and calls Rewarded, so a second press plays the
 * error sound instead. A loading object is spawned for each request and destroyed when it ends.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogRewardRank : MonoBehaviour
{
    public GameObject DialogPVP;
    public GameObject _dialogLoading;
    public Image _btnRankReward;
    public Sprite canReward;
    public Sprite rewarded;
    public GameObject _lightAfter;
    public Image avatar;
    public Image country;
    public Text _nameUser;
    public Text _rank;
    public Text _power;
    /// <summary>
    /// Gate for Reward: set only when CheckRankReward saw isReward equal to 1, and cleared by its
    /// else branch and by Rewarded.
    /// </summary>
    private bool isCanReward;
    public GameObject _dialogPVPView;
    /// <summary>
    /// Runs on every activation, so the profile fields and the button state are reloaded each time
    /// the dialog is shown.
    /// </summary>
    private void OnEnable()
    {
        CheckReward();
    }

    public void CheckReward()
    {
        StartCoroutine(CheckRankReward());
    }
    IEnumerator CheckRankReward()
    {
        // The loading object stays until the end of this coroutine, and the avatar download is
        // awaited first, so it stays up while that image loads.
        GameObject _dialogLoadingIns = Instantiate(_dialogLoading);
        string _avatarLink = Dialog_PVP._playerInfoPVP.avatar;
        // Links that contain "graph" but no https scheme get the scheme prepended; every other
        // link is used unchanged.
        if (_avatarLink.Contains("graph") && !_avatarLink.Contains("https"))
        {
            _avatarLink = "https://" + Dialog_PVP._playerInfoPVP.avatar;
        }
        // Waits for the avatar before filling the rest; the flag download started by GetFlag runs
        // in the background and is not awaited.
        yield return StartCoroutine(SetAvatar(avatar,_avatarLink));
        GetFlag(country, Dialog_PVP._playerInfoPVP.country);
        _nameUser.text = Dialog_PVP._playerInfoPVP.name;
        _rank.text = Dialog_PVP._playerInfoPVP.rank;
        _power.text = Dialog_PVP._playerInfoPVP.power;
        // Only the value 1 enables the reward; any other number shows the rewarded sprite and
        // stops the light.
        if (int.Parse(Dialog_PVP._playerInfoPVP.isReward) == 1)
        {
            _btnRankReward.sprite = canReward;
            _lightAfter.SetActive(true);
            // Adds 359 degrees around z over 1 second, relative to the current rotation;
            // SetLoops(-1) repeats it forever and the linear ease keeps the spin speed constant.
            _lightAfter.transform.DORotate(new Vector3(0, 0, 359), 1, RotateMode.WorldAxisAdd).SetLoops(-1).SetEase(Ease.Linear);
            isCanReward = true;
        }
        else
        {
            _btnRankReward.sprite = rewarded;
            _lightAfter.SetActive(false);
            isCanReward = false;
        }
        Destroy(_dialogLoadingIns);
    }
    /// <summary>
    /// Puts the button into its claimed state; CheckRewardForUser calls it after every payout.
    /// </summary>
    public void Rewarded()
    {
        _btnRankReward.sprite = rewarded;
        _lightAfter.SetActive(false);
        isCanReward = false;
    }
    public void Reward()
    {
        if (isCanReward)
        {
            SoundManager.Play("CoinDropSFX");
            // The request is sent only when rankReward is non-empty and parses to a number other
            // than 0; otherwise only the coin sound plays.
            if (Dialog_PVP._playerInfoPVP.rankReward != string.Empty && int.Parse(Dialog_PVP._playerInfoPVP.rankReward) != 0)
            {
                StartCoroutine(GetRewardInRank(Dialog_PVP._playerInfoPVP.idUser));
            }
        }
        else
        {
            SoundManager.Play("ErrorSFX");
            Utils.ShowToast("Please come back at 9:00pm to get your reward!", 680, 50);
        }
    }
    /// <summary>
    /// Maps the rank from the server to a diamond and PVP-coin amount, shows it in a new view under
    /// this dialog and adds the same amounts to GameStatic. Bands: 1 → 600/100, 2 → 450/70, 3 →
    /// 300/50, 4–10 → 200/35, 11–100 → 100/25, 101–1000 → 50/15, 1001–5000 → 30/10, 5001–10000 →
    /// 20/5, above 10000 → 10 diamonds only. A rank of 0 or less matches no band, so nothing is
    /// added, but Rewarded still runs.
    /// </summary>
    void CheckRewardForUser(int rank)
    {
        GameObject go = Instantiate(_dialogPVPView);
        // Setting parent keeps the world position, so local scale and position are reset
        // afterwards to put the view centred at normal size inside this dialog.
        go.transform.parent = transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        if (rank == 1)
        {
            go.GetComponent<Dialog_View>().SettingPVPView(600, 100);
            GameStatic.Diamond += 600;
            GameStatic.PVPCoin += 100;
        }
        else if (rank == 2)
        {
            go.GetComponent<Dialog_View>().SettingPVPView(450, 70);
            GameStatic.Diamond += 450;
            GameStatic.PVPCoin += 70;
        }
        else if (rank == 3)
        {
            go.GetComponent<Dialog_View>().SettingPVPView(300, 50);
            GameStatic.Diamond += 300;
            GameStatic.PVPCoin += 50;
        }
        else if (rank >= 4 && rank < 11)
        {
            go.GetComponent<Dialog_View>().SettingPVPView(200, 35);
            GameStatic.Diamond += 200;
            GameStatic.PVPCoin += 35;
        }
        else if (rank >= 11 && rank < 101)
        {
            go.GetComponent<Dialog_View>().SettingPVPView(100, 25);
            GameStatic.Diamond += 100;
            GameStatic.PVPCoin += 25;
        }
        else if (rank >= 101 && rank < 1001)
        {
            go.GetComponent<Dialog_View>().SettingPVPView(50, 15);
            GameStatic.Diamond += 50;
            GameStatic.PVPCoin += 15;
        }
        else if (rank >= 1001 && rank < 5001)
        {
            go.GetComponent<Dialog_View>().SettingPVPView(30, 10);
            GameStatic.Diamond += 30;
            GameStatic.PVPCoin += 10;
        }
        else if (rank >= 5001 && rank < 10001)
        {
            go.GetComponent<Dialog_View>().SettingPVPView(20, 5);
            GameStatic.Diamond += 20;
            GameStatic.PVPCoin += 5;
        }
        else if (rank > 10000)
        {
            go.GetComponent<Dialog_View>().SettingPVPView(10, 0);
            GameStatic.Diamond += 10;
        }
        Rewarded();
	}
    /// <summary>
    /// Compares the lower-cased code with TopRankPlayer.countryCodes and takes the name at the same
    /// index in flagNames, so the two arrays must stay aligned; an unknown code falls back to
    /// "usa". The flag image then loads in the background.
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
    /// <summary>
    /// Downloads the image and turns the whole texture into a sprite with its pivot at the
    /// bottom-left corner.
    /// </summary>
    private IEnumerator SetAvatar(Image _avatar, string url)
    {

        WWW www = new WWW(url);
        yield return www;
        _avatar.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.0f, 0.0f));
    }
    /// <summary>
    /// Posts a GetRewardUser request for this user; the reply text is the rank to reward, and "0"
    /// means nothing to pay. A transport error is only logged, and in every case the loading object
    /// is removed.
    /// </summary>
    IEnumerator GetRewardInRank(string userID)
    {
        GameObject _dialogLoadingIns = Instantiate(_dialogLoading);
        WWWForm form = new WWWForm();
        form.AddField("GetRewardUser", "");
        form.AddField("userID", userID);
        string uploadUrl = "https://games.example/FrontierWar/PVPController.php";

        WWW w = new WWW(uploadUrl, form);
        yield return w;

        if (w.error != null)
        {
            Debug.Log(w.error);
        }
        else if (w.text != "0")
        {
            CheckRewardForUser(int.Parse(w.text));
        }
        Destroy(_dialogLoadingIns);
    }
    /// <summary>
    /// Shows the PVP dialog before hiding this one.
    /// </summary>
    public void CloseDialog()
    {
        DialogPVP.SetActive(true);
        gameObject.SetActive(false);
    }
}

/*
 * @description: Dialog PVP quản lý
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Dialog_PVP : MonoBehaviour
{
    public static PlayerInfomation _playerInfoPVP;
    public static PlayerHistory _pvpHistory;
    public static TeamFormation _myTeamFormation;

    public InforPlayerPVP[] infoOpponent;
    public InforPlayerPVP infoPlayer;


    public GameObject _dialogInfoOpponent;
    public GameObject _dialohInfoPlayer;
    private void Start()
    {
        GetDataPVP();
    }
    /// <summary>
    /// Lấy data người chơi và đối thủ
    /// </summary>
    public void GetDataPVP()
    {
        // Both requests run at once; their order of completion is not fixed.
        StartCoroutine(GetCompetitorInRank(SocialLoginController._userID));
        StartCoroutine(GetPlayerPVPInfor(SocialLoginController._userID));
    }
    /// <summary>
    /// Hiển thị thông tin đối thủ lên dialog
    /// </summary>
    /// <param name="_playerInfo">Đối tượng thông tin người chơi</param>
    public void ShowOpponentInfo(PlayerInfomation _playerInfo)
    {
        _dialogInfoOpponent.SetActive(true);
        _dialogInfoOpponent.GetComponent<Dialog_PVPInfo>().MakeContentDialog(_playerInfo);
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Hiển thị thông tin người chơi lên dialog
    /// </summary>
    /// <param name="_playerInfo">Đối tượng thông tin người chơi</param>
    public void ShowPlayerInfo(PlayerInfomation _playerInfo)
    {
        _dialohInfoPlayer.SetActive(true);
        _dialohInfoPlayer.GetComponent<DialogPlayerTeamInfo>().MakeContentDialog(_playerInfo);
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Lấy thông tin đối đối thủ từ server
    /// </summary>
    /// <param name="userID">userID người chơi hiện tại</param>
    IEnumerator GetCompetitorInRank(string userID)
    {
        // The user ID goes into the query unescaped.
        string uploadUrl = "https://games.example/FrontierWar/PVPController.php?GetCompetitor" + "&userID=" + userID + "&refresh=0";

        WWW w = new WWW(uploadUrl);
        yield return w;
        // On a network error nothing is updated and the dialog keeps its old content.
        if (w.error != null)
        {
        }
        else
        {
            // A reply of exactly "0" means no user was found.
            if (w.text == "0")
            {
                Debug.Log("Khong ton tai user tai rank do - Thong bao cho nguoi choi");
            }
            else
            {
                // FixJson prepares the raw reply for JsonHelper.FromJson's array parsing.
                string _json = JsonHelper.FixJson(w.text);
                Debug.Log(_json);
                PlayerInfomation[] players = JsonHelper.FromJson<PlayerInfomation>(_json);
                // Each returned player fills the matching opponent slot; more players than slots
                // would throw IndexOutOfRangeException.
                for (int i = 0; i < players.Length; i++)
                {
                    infoOpponent[i].SettingInfoPlayer(players[i]);
                }
            }
        }
    }
    /// <summary>
    /// lây thông tin người chơi từ server
    /// </summary>
    /// <param name="userID">userID người chơi</param>
    IEnumerator GetPlayerPVPInfor(string userID)
    {
        string uploadUrl = "https://games.example/FrontierWar/PVPController.php?GetUserPVP" + "&userID=" + userID;

        WWW w = new WWW(uploadUrl);
        yield return w;
        if (w.error != null)
        {
        }
        else
        {
            if (w.text == "0")
            {
                Debug.Log("Khong ton tai user tai rank do - Thong bao cho nguoi choi");
            }
            else
            {
                string _json = JsonHelper.FixJson(w.text);
                Debug.Log(_json);
                PlayerInfomation[] players = JsonHelper.FromJson<PlayerInfomation>(_json);
                _playerInfoPVP = players[0];
                _pvpHistory = JsonUtility.FromJson<PlayerHistory>(_playerInfoPVP.pvpHistory);
                infoPlayer.SettingInfoPlayer(_playerInfoPVP);
            }
        }
    }
}

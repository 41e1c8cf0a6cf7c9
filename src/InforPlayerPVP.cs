/*
 * Fills one PVP opponent row with a player's name and rank, then downloads the Facebook profile
 * picture for that player's idUser and uses it as the avatar sprite. Clicking the row passes the
 * stored player to the PVP dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using System.IO;

public class InforPlayerPVP : MonoBehaviour
{
    public Image _avatar;
    public TextMeshProUGUI _txtName, _txtRank, _txtLevel;

    public PlayerInfomation _playerPVPInfo;

    public Dialog_PVP _dialogPVP;

    public void SettingInfoPlayer(PlayerInfomation _playerPVPInfo)
    {
        this._playerPVPInfo = _playerPVPInfo;
        _txtName.text = _playerPVPInfo.name;
        
        _txtRank.text = _playerPVPInfo.rank;
        string avatarUrl="https://graph.facebook.com/" + this._playerPVPInfo.idUser + "/picture?type=large";
        StartCoroutine ("SetAvatar",avatarUrl);
    }

    private IEnumerator SetAvatar(string url)
    {
        WWW www = new WWW (url);
        yield return www;
        // The sprite covers the whole downloaded texture, and pivot (0,0) puts its origin at the
        // bottom-left.
        this._avatar.sprite = Sprite.Create (www.texture, new Rect (0, 0, www.texture.width, www.texture.height), new Vector2 (0, 0));
    }

    public void ClickChoiceOpponent()
    {
        _dialogPVP.ShowOpponentInfo(_playerPVPInfo);
    }
}

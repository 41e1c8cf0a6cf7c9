/*
 * Fills one row of the PVP history list from a PVPHistory record: both avatars, names, ranks, the
 * win or lose badge, and small icons for each unit of both teams. Which side of the row the player
 * takes depends on isAttack, and each unit is routed to a hero or soldier container by its numeric
 * ID. Avatars are downloaded by separate coroutines, so they appear after the rest of the row.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PVPHistoryItem : MonoBehaviour
{
    public Image avatarMyTeam;

    public Image avatarOpponentTeam;

    public Text _nameMyTeam;

    public Text _nameOpponentTeam;

    public Text _myRank;

    public Text _opponentRank;

    public Image statusBattle;

    public Transform _myHeroesTransform;

    public Transform _mySoldierTransform;

    public Transform _opponentHeroTransform;

    public Transform _opponentSoldierTransform;

    public GameObject heroItem;

    public GameObject soldierItem;

    public Sprite winSprite;

    public Sprite loseSprite;

    public void SetUpDialog(PVPHistory _history)
    {
        string avatarUser = Dialog_PVP._playerInfoPVP.avatar;

        if (avatarUser.Contains("graph") && !avatarUser.Contains("https"))
        {
            avatarUser = "https://" + Dialog_PVP._playerInfoPVP.avatar;
        }

        string avatarOpponent = _history.avatarComperit;

        if (avatarOpponent.Contains("graph") && !avatarOpponent.Contains("https"))
        {
            avatarOpponent = "https://" + _history.avatarComperit;
        }

        // When isAttack is 1 the player takes the "my" widgets and the competitor the opponent
        // ones; any other value swaps them.
        if (_history.isAttack == 1)
        {
            StartCoroutine(SetAvatar(avatarMyTeam, avatarUser));
            StartCoroutine(SetAvatar(avatarOpponentTeam, avatarOpponent));
        }

        else
        {
            StartCoroutine(SetAvatar(avatarOpponentTeam, avatarUser));
            StartCoroutine(SetAvatar(avatarMyTeam, avatarOpponent));
        }

        // The badge follows victory alone: 1 shows winSprite, any other value loseSprite, on
        // whichever side the player is.
        if (_history.victory == 1)
        {
            statusBattle.sprite = winSprite;
        }
        else
        {
            statusBattle.sprite = loseSprite;
        }

        // In both branches myTeam and rankUser sit on the same side as the player's name, and
        // yourTeam and rankComperit with the competitor's name.
        if (_history.isAttack == 1)
        {
            _nameMyTeam.text = Dialog_PVP._playerInfoPVP.name;
            _nameOpponentTeam.text = _history.nameComperit;
            _myRank.text = _history.rankUser + "";
            _opponentRank.text = _history.rankComperit + "";
            // idSoldier and levelSoldier are read at the same index, so levelSoldier must be at
            // least as long.
            for (int i = 0; i < _history.myTeam.idSoldier.Length; i++)
            {
                // IDs are text; after parsing, anything above 90000 counts as a hero, so "90003"
                // goes to the hero row at 60% scale and "62001" to the soldier row at 40%. A
                // non-numeric ID makes int.Parse throw and leaves the row half built.
                if (int.Parse(_history.myTeam.idSoldier[i]) > 90000)
                {
                    var myHero = Instantiate(this.heroItem);
                    // Both prefabs carry a SoldierTeam component, which picks the icon from the
                    // same ID string.
                    myHero.GetComponent<SoldierTeam>().SetupTeam(_history.myTeam.idSoldier[i], _history.myTeam.levelSoldier[i]);
                    myHero.transform.parent = _myHeroesTransform;
                    myHero.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                }
                else
                {
                    var mySoldier = Instantiate(this.soldierItem);
                    mySoldier.GetComponent<SoldierTeam>().SetupTeam(_history.myTeam.idSoldier[i], _history.myTeam.levelSoldier[i]);
                    mySoldier.transform.parent = _mySoldierTransform;
                    mySoldier.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                }
            }

            for (int i = 0; i < _history.yourTeam.idSoldier.Length; i++)
            {
                if (int.Parse(_history.yourTeam.idSoldier[i]) > 90000)
                {
                    var opponentHero = Instantiate(this.heroItem);
                    opponentHero.GetComponent<SoldierTeam>().SetupTeam(_history.yourTeam.idSoldier[i], _history.yourTeam.levelSoldier[i]);
                    opponentHero.transform.parent = _opponentHeroTransform;
                    opponentHero.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                }
                else
                {
                    var opponentSoldier = Instantiate(this.soldierItem);
                    opponentSoldier.GetComponent<SoldierTeam>().SetupTeam(_history.yourTeam.idSoldier[i], _history.yourTeam.levelSoldier[i]);
                    opponentSoldier.transform.parent = _opponentSoldierTransform;
                    opponentSoldier.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                }
            }
        }
        else
        {
            // Mirror of the branch above: the competitor fills the "my" side, and the player's
            // units from myTeam go to the opponent containers.
            _nameMyTeam.text = _history.nameComperit;
            _nameOpponentTeam.text = Dialog_PVP._playerInfoPVP.name;
            _myRank.text = _history.rankComperit + "";
            _opponentRank.text = _history.rankUser + "";

            for (int i = 0; i < _history.myTeam.idSoldier.Length; i++)
            {
                if (int.Parse(_history.myTeam.idSoldier[i]) > 90000)
                {
                    var opponentHero = Instantiate(this.heroItem);
                    opponentHero.GetComponent<SoldierTeam>().SetupTeam(_history.myTeam.idSoldier[i], _history.myTeam.levelSoldier[i]);
                    opponentHero.transform.parent = _opponentHeroTransform;
                    opponentHero.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                }
                else
                {
                    var opponentSoldier = Instantiate(this.soldierItem);
                    opponentSoldier.GetComponent<SoldierTeam>().SetupTeam(_history.myTeam.idSoldier[i], _history.myTeam.levelSoldier[i]);
                    opponentSoldier.transform.parent = _opponentSoldierTransform;
                    opponentSoldier.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                }
            }
            for (int i = 0; i < _history.yourTeam.idSoldier.Length; i++)
            {
                if (int.Parse(_history.yourTeam.idSoldier[i]) > 90000)
                {
                    var myHero = Instantiate(this.heroItem);
                    myHero.GetComponent<SoldierTeam>().SetupTeam(_history.yourTeam.idSoldier[i], _history.yourTeam.levelSoldier[i]);
                    myHero.transform.parent = _myHeroesTransform;
                    myHero.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                }
                else
                {
                    var mySoldier = Instantiate(this.soldierItem);
                    mySoldier.GetComponent<SoldierTeam>().SetupTeam(_history.yourTeam.idSoldier[i], _history.yourTeam.levelSoldier[i]);
                    mySoldier.transform.parent = _mySoldierTransform;
                    mySoldier.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                }
            }
        }
    }

    /// <summary>
    /// Downloads the image and turns the whole texture into a sprite pivoted at its bottom-left
    /// corner; the two calls from SetUpDialog run side by side.
    /// </summary>
    private IEnumerator SetAvatar(Image _avatar, string url)
    {
        WWW www = new WWW(url);
        yield return www;

        _avatar.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));
    }
}

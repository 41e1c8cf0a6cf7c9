using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets up a PVP match. It spawns the opponent's heroes and soldiers from the PVP info and drives
/// both sides' health bars; the side whose bar empties loses the battle.
/// </summary>
public class PVPController : MonoBehaviour 
{
    public static bool isStart = false;
    public GameObject[] soldierPVP;
    public GameObject[] playerPVP;
    public GameManager _gameManager;
    public Image _enemyHealthBar;
    public Image _playerHealthBar;
    public float healthEnemy;
    public float healthPlayer;
    public float healthCurrentEnemy;
    public float healthCurrentPlayer;

    public string[] arrIDHero = {"90001","90002","90003","90004","90005","90006","90007"};
    public string[] arrIDSoldier = {"61001","61002","61003","61004","61005","62001","62002","62003","62004","62005","62006","62007","62008","63001","63002","63003","63004","63005"};


    /// <summary>
    /// PVP mode is set before the opponent's units are spawned, and isStart is raised 5 seconds
    /// later.
    /// </summary>
    void Awake(){
        GameStatic.isPVPMode = true;
        Invoke("StartGame", 5.0f);
        PrepareForBattle();
    }

    public void StartGame(){
        isStart = true;
    }

    public void MakeDamageEnemy(float damage){
        // Damage is taken only while health is above zero, so the last hit can push it below zero.
        // Image clamps fillAmount to 0..1, so 250 left of 1000 shows 0.25.
        if(healthCurrentEnemy > 0)
            healthCurrentEnemy -= damage;

        _enemyHealthBar.fillAmount = healthCurrentEnemy / healthEnemy;
        // The hits add up in floats, so a trace of the team's health can stay after its last unit dies.
        if(healthCurrentEnemy <= healthEnemy * 0.00001f)
            GameStatic.SetWinOrLose((int)WIN_LOSE_TYPE.win);
    }

    public void MakeDamagePlayer(float damage){
        if(healthCurrentPlayer > 0)
            healthCurrentPlayer -= damage;

        _playerHealthBar.fillAmount = healthCurrentPlayer / healthPlayer;
        if(healthCurrentPlayer <= 0)
            GameStatic.SetWinOrLose((int)WIN_LOSE_TYPE.lose);
    }

    public void PrepareForBattle(){
        healthEnemy = 0;
        // Each prefab is found by the position of its id in arrIDHero or arrIDSoldier, so hero
        // 90003 picks playerPVP[2]. An id that is not listed gives -1, and the array access throws.
        for(int i = 0; i < Dialog_PVPInfo._playerInfoPVP.infoPlayer.HeroPrefs.Length; i++){
            GameObject go = Instantiate(playerPVP[System.Array.IndexOf(arrIDHero, ((int)Dialog_PVPInfo._playerInfoPVP.infoPlayer.HeroPrefs[i].m_id).ToString())], Vector3.zero, transform.rotation);
            go.GetComponent<PlayerController>().levelPVP = Dialog_PVPInfo._playerInfoPVP.infoPlayer.HeroPrefs[i].m_level;
            go.GetComponent<PlayerController>().isEnemy = true;
            go.GetComponent<PlayerController>().gameManager = _gameManager;
            go.GetComponent<PlayerController>()._pvpController = this;
            // Every spawned unit starts at x = 3 and is kept in listPVPEnemy.
            go.transform.position = Vector3.right*3f;
            go.GetComponent<PlayerController>().OnObjectReuse();
            healthEnemy += go.GetComponent<PlayerController>().hp;
            _gameManager.listPVPEnemy.Add(go);
        }
        for(int i = 0; i < Dialog_PVPInfo._playerInfoPVP.infoPlayer.SoldierPrefs.Length; i++){
            GameObject go = Instantiate(soldierPVP[System.Array.IndexOf(arrIDSoldier, Dialog_PVPInfo._playerInfoPVP.infoPlayer.SoldierPrefs[i].m_id.ToString())], Vector3.zero, transform.rotation);
            go.GetComponent<SoldierController>().levelPVP = Dialog_PVPInfo._playerInfoPVP.infoPlayer.SoldierPrefs[i].m_level;
            go.GetComponent<SoldierController>().isEnemy = true;
            go.GetComponent<SoldierController>().gameManager = _gameManager;
            go.GetComponent<SoldierController>()._pvpController = this;
            go.transform.position = Vector3.right*3f;
            go.GetComponent<SoldierController>().OnObjectReuse();
            healthEnemy += go.GetComponent<SoldierController>().hp;
            _gameManager.listPVPEnemy.Add(go);
        }
        healthCurrentEnemy = healthEnemy;
    }
}

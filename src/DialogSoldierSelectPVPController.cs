/*
 * Lets the player pick PVP soldiers under a 3000-cost budget, starting from the current team. Each
 * SoldierPVPSelect toggle updates costSoldier and listSoldierSelected here. Start marks the
 * toggles whose ids already appear in _team. CloseDialog turns the selection into the team that
 * DialogPlayerTeamInfo shows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Linq;

public class DialogSoldierSelectPVPController : MonoBehaviour
{
    public TeamFormation _team;
    public List<SoldierPVPSelect> listSoldierSelected = new List<SoldierPVPSelect>();
    public SoldierPVPSelect[] listSoldier;
    public TextMeshProUGUI txt_cost;
    public Tween outOfCost;
    public int costSoldier;
    public DialogPlayerTeamInfo _dialogPlayTeam;
    // Start is called before the first frame update
    void Start()
    {
        List<int> listSoldierIDSelected = new List<int>();
        for(int i=0; i<_team.soldierFormation.Length; i++){
            listSoldierIDSelected.Add(_team.soldierFormation[i].m_ID);
        }

        for(int i=0; i<listSoldier.Length; i++){
            if(listSoldierIDSelected.Contains(listSoldier[i].idSoldier)){
                // Going through SelectSoldier also adds the soldier's cost and list entry, so the
                // budget counts the existing team.
                listSoldier[i].SelectSoldier();
            }else{
                listSoldier[i].Deselect();
            }
        }
    }

    void Update(){
		txt_cost.text = "Select Soldier: (<color=green>"+costSoldier+"</color> / <color=red>3000</color>)";
	}

    public void CloseDialog(){
        SoundManager.Play("ButtonClickSFX");
        gameObject.SetActive(false);
        List<SoldierFormation> collectionSoldier = new List<SoldierFormation>();
        foreach(SoldierPVPSelect soldierSelected in listSoldierSelected){
            collectionSoldier.Add(new SoldierFormation(soldierSelected.idSoldier));
        }
		// Formation order follows the order in which soldiers were selected.
		DialogPlayerTeamInfo.soldierFormation = collectionSoldier.ToArray();
        _dialogPlayTeam.gameObject.SetActive(true);
        _dialogPlayTeam.RefreshData();
    }
}

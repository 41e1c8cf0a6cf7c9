/*
 * Shows a soldier's summon icon and cost. It greys the icon and shows the lock and star markers
 * unless the saved pref for summonID is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiIconSoldier : MonoBehaviour {

	public int idx;
	public EnumID.SoldierID summonID;
	public GameObject uiLock;
	public GameObject uiStar;
	public Image imgIcon;
	public Text txtCost;
	[SerializeField] SoldierItemBase soldierBase;
	private SoldierPrefs soldierPref;

	private void Awake()
	{
		// Unity runs Awake before the first OnEnable, so the pref is already cached when doUnLock
		// first reads it.
		soldierPref = GameStatic.getSoldierPref((int) summonID);
	}

	/// <summary>
	/// Runs on every enable, so unlock changes show whenever the panel reopens.
	/// </summary>
	void OnEnable(){
		setDetail();
	}

	void setDetail(){
		doUnLock();
		txtCost.text = soldierBase.cost.ToString();
	}

	public void doUnLock(){
		if(soldierPref.Unlock == 1){
			uiLock.SetActive(false);
			uiStar.SetActive(false);

			imgIcon.color =  new Color(1f, 1f, 1f, 1f);
		}else{
			uiLock.SetActive(true);
			uiStar.SetActive(true);

			imgIcon.color =  new Color(0.4f, 0.4f, 0.4f, 1f);
		}
	}
}

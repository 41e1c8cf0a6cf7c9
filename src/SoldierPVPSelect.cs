/*
 * One soldier toggle in the PVP soldier picker. It is locked when saved soldier data is missing or
 * m_unlock is 0. Selecting adds cost to the controller's costSoldier and adds this slot to
 * listSoldierSelected. Deselecting through SelectSoldier takes both away again. Deselect resets
 * only the flag and frame and leaves the controller's totals as they are.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using CodeStage.AntiCheat.ObscuredTypes;

public class SoldierPVPSelect : MonoBehaviour
{
    public Image avatar;
    public GameObject selectFrame;
    public TextMeshProUGUI _levelTxt;
    public bool isSelected;
    public bool isLocked;
    public int idSoldier;

	private ObscuredInt maxCoin = 3000;
    public int cost;
    public TextMeshProUGUI _costTxt;
    public Material _grayMat;
    public DialogSoldierSelectPVPController _dialogController;

    void Awake()
    {
        if (GameStatic.getSoldierPref(idSoldier) == null || GameStatic.getSoldierPref(idSoldier).m_unlock == 0)
        {
            avatar.material = _grayMat;
            isLocked = true;
            _levelTxt.text = "0";
        }
        else
        {
            avatar.material = null;
            isLocked = false;
            _levelTxt.text = GameStatic.getSoldierPref(idSoldier).m_level+"";
        }
        _costTxt.text = cost + "";
    }

    public void SelectSoldier(){
        if(isLocked) {
            return;
        }
		if (isSelected)
        {
            isSelected = false;
            selectFrame.SetActive(false);
            _dialogController.costSoldier -= cost;
            _dialogController.listSoldierSelected.Remove(this);
        }
        else
        {
			// The total may reach maxCoin exactly: with 2800 spent, a cost of 200 fits, but 300
			// would make 3100 and is refused.
			if (_dialogController.costSoldier + cost <= maxCoin)
            {
                isSelected = true;
                selectFrame.SetActive(true);
                _dialogController.costSoldier += cost;
                _dialogController.listSoldierSelected.Add(this);
            }else{
                // Ends any flash still running before a new one starts, so only one tween drives
                // the label color.
                if(_dialogController.outOfCost != null){
                    _dialogController.outOfCost.Complete();
                    _dialogController.outOfCost = null;
                }
                // Flashes the cost label by fading it to transparent over four 0.2-second loops,
                // then sets it back to opaque white.
                _dialogController.outOfCost = _dialogController.txt_cost.DOColor(new Color32(255,255,255,0), 0.2f).SetEase(Ease.Linear).SetLoops(4).OnComplete(delegate() { _dialogController.txt_cost.color = new Color32(255,255,255,255); } );
            }
        }
    }

    public void Deselect()
    {
        isSelected = false;
        selectFrame.SetActive(false);
    }
}

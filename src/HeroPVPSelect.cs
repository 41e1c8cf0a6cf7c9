/*
 * One hero slot in the PVP hero picker. Awake shows the slot as locked, or unlocked with its
 * level, from saved hero data. SelectHero adds the slot to or removes it from the controller's
 * listHeroesSelected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class HeroPVPSelect : MonoBehaviour
{
    public Image avatar;
    public Sprite _iconActive;
    public Sprite _iconDeactive;
    public GameObject selectFrame;
    public TextMeshProUGUI _levelTxt;
    public bool isSelected;
    public bool isLocked;
    public int idHero;
    public DialogHeroSelectPVPController _dialogController;

    void Awake()
    {
        // A missing record and an m_unlock of 0 both count as locked, and locked slots ignore
        // clicks.
        if (GameStatic.getHeroPref(idHero) == null || GameStatic.getHeroPref(idHero).m_unlock == 0)
        {
            avatar.sprite = _iconDeactive;
            isLocked = true;
            _levelTxt.text = "0";
        }
        else
        {
            avatar.sprite = _iconActive;
            isLocked = false;
            _levelTxt.text = GameStatic.getHeroPref(idHero).m_level+"";
        }
    }

    public void SelectHero(){
        if(isLocked) return;
		if (isSelected)
        {
            // Deselecting is refused for the last selected hero, so at least one stays chosen.
            // Selecting is refused once three are listed.
            if (_dialogController.listHeroesSelected.Count > 1)
            {
                isSelected = false;
                selectFrame.SetActive(false);
                _dialogController.listHeroesSelected.Remove(this);
			}
        }
        else
        {
			if (_dialogController.listHeroesSelected.Count < 3)
            {
                isSelected = true;
                selectFrame.SetActive(true);
                _dialogController.listHeroesSelected.Add(this);
            }
        }
    }

    /// <summary>
    /// Resets only the flag and frame and leaves listHeroesSelected to the caller.
    /// </summary>
    public void Deselect()
    {
        isSelected = false;
        selectFrame.SetActive(false);
    }
}

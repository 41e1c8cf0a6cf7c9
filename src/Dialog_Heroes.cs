using System;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Dialog_Heroes : MonoBehaviour
{
    [SerializeField] private Image panel;
    [SerializeField] private Transform root;
    [SerializeField] private Vector2 end;
    [SerializeField] private Color color;

    [SerializeField] private Transform tfUpgradeButton;
    [SerializeField] private Transform tfCloseButton;
    [SerializeField] private SceneWidget sceneWidget;
    [SerializeField] private HeroSoulCostBase soulCost;
    [SerializeField] private List<HeroItemBase> arrHeroItems;
    [SerializeField] private ListWrapper[] arrSkillItems;
	[SerializeField] private RectTransform frameSelected;
    [SerializeField] private RectTransform checkSelected;
    [SerializeField] private RectTransform[] headTransform;
    [SerializeField] private Image[] imgBgSkill;
    [SerializeField] private Image[] imgIconSkill;
    [SerializeField] private Image imgViewSkill;
    [SerializeField] private Image imgAvatar;
    [SerializeField] private Image imgMaskAvatar;
    [SerializeField] private Text txtLevel;
    [SerializeField] private Text txtHp;
    [SerializeField] private Text txtAtk;
    [SerializeField] private Text txtDef;
    [SerializeField] private Text txtAs;
    [SerializeField] private Text txtNameSkill;
    [SerializeField] private Text txtDescSkill;
    [SerializeField] private Text txtBtnUpgrade;
    [SerializeField] private Text txtSoul;
    [SerializeField] private Text txtDiamond;
    [SerializeField] private Image img_icon_soul;
	[SerializeField] private Image img_btn_upgrade;
	[SerializeField] private Sprite gui_btn_lock;
	[SerializeField] private Sprite gui_btn_unlock;
	[SerializeField] private GameObject vikingNoti;
	[SerializeField] private GameObject dragonNoti;
    [SerializeField] private Sprite[] spriteAvatrs;
    [SerializeField] private SpriteWrapper[] spriteIconSkill;
    [SerializeField] private Sprite[] spriteSouls;
    [SerializeField] private Sprite spriteSkillNormal;
    [SerializeField] private Sprite spriteSkillPress;

    int[] starLvlUpgrade = new int[]{9, 30, 50, 90, 115, 130, 190, 230};
    int[] lvlUnlockSkill = new int[]{2, 5, 10, 15};
    
    int[] unlockCost = new int[]{0, 
    4250, 
    -1,
    6500, 
    1680, 
    3200, 
    -2
    };
    
    int _idxHero;
    int _idxSkill;

    int hp;
    int atk;
    int atkMin;
    int atkMax;
    int armor;
    float atkSpeed;
    HeroPrefs heroPref;

    void OpenDialog()
    {
        end = new Vector2 (Camera.main.transform.position.x, end.y);
        root.position = new Vector2 (end.x, root.position.y);
        root.gameObject.SetActive (true);
        panel.color = color;
        root.DOMove (end, 0.5f).From ().SetEase (Ease.OutBack).OnComplete (() => {
            panel.DOFade (0.5f, 0.5f);
            sceneWidget.tutorials.GetTutorial(17).Show(OnClickBtnUpgrade, tfUpgradeButton.position, new Vector2(150, 80));
        });
    }

    void CloseDialog()
    {
        root.DOMove (end, 0.5f).SetEase (Ease.InBack).OnComplete(() => {
            root.gameObject.SetActive (false);
            root.position = Vector2.zero;
            panel.DOFade(0f, 0.5f).OnComplete(() => {
                gameObject.SetActive (false);
            });
            sceneWidget.ShowTutorial19();
        });
    }

    void OnEnable()
    {
        OpenDialog ();
        _idxHero = (int)GameStatic.heroSelected;
        setHeroDetail (_idxHero);
		if (GameStatic.HeroPrefs [2].Unlock == 0) {
			vikingNoti.SetActive (true);
		} else {
			vikingNoti.SetActive (false);
		}
		if (GameStatic.HeroPrefs [6].Unlock == 0) {
			dragonNoti.SetActive (true);
		} else {
			dragonNoti.SetActive (false);
		}
    }

    public void OnClickExit()
    {
        SoundManager.Play("ButtonClickSFX");
        CloseDialog();
    }

    public bool OnNotification()
    {
        for (int i = 0; i < GameStatic.HeroPrefs.Length; i++)
        {
            if (GameStatic.HeroPrefs[i].Unlock == 0)
            {
                if (GameStatic.Diamond >= unlockCost[i] && unlockCost[i] > 0)
                {
                    return true;
                }
            }
            else
            {
                if (GameStatic.HeroPrefs[i].Level < 60 && GameStatic.HeroPrefs[i].Soul >= soulCost.upgradeCost[GameStatic.HeroPrefs[i].Level - 1])
                {
                    return true;
                }
            }
        }
        return false;
    }

	public void OnClickHead (int idx)
	{
        switch (idx)
        {
            case 0: SoundManager.Play("90001Voice"); break;
            case 1: SoundManager.Play("90002Voice"); break;
            case 2: SoundManager.Play("90003Voice"); break;
            case 3: SoundManager.Play("90004Voice"); break;
            case 4: SoundManager.Play("90005Voice"); break;
            case 5: SoundManager.Play("90006Voice"); break;
            case 6: SoundManager.Play("90007Voice"); break;
            default: break;
        }
		setHeroDetail (idx);
	}

    public void OnClickSkill(int idx)
    {
        SoundManager.Play("ButtonClickSFX2");
        setSkillDetail(idx);
    }

    public void OnClickBtnUpgrade()
    {
        SoundManager.Play("ButtonClickSFX2");
        if (_idxHero != (int)GameStatic.heroSelected) {
			if (heroPref.Unlock == 0) {
                if (_idxHero != 2 && _idxHero != 6) {
                    if ((int)GameStatic.Diamond >= unlockCost[_idxHero]) {
                        GameStatic.Diamond = (int)GameStatic.Diamond - unlockCost[_idxHero];
                        heroPref.Unlock = 1;
                    } else {
                        Utils.ShowToast("Not enough diamond to buy this hero.");
                    }
                }
			} else {
				GameStatic.heroSelected = _idxHero;
                checkSelected.localPosition = headTransform[(int)GameStatic.heroSelected].localPosition + new Vector3(26.5f, -28f, 0);
                sceneWidget.SetPlayerHeader();
			}
		} else {
			if (heroPref.Unlock == 0) {
				if ((int)GameStatic.Diamond >= unlockCost[_idxHero]) {
					GameStatic.Diamond = (int)GameStatic.Diamond - unlockCost[_idxHero];
					GameStatic.HeroPrefs [_idxHero].Unlock = 1;
				}
			} else {
                if (heroPref.Level < 19)
                {
                    UpgradeLevel();
                }
                else if (heroPref.Level >= 19 && heroPref.Level < 24)
                {
                    UpgradeWithStar(9);
                }
                else if (heroPref.Level >= 24 && heroPref.Level < 29)
                {
                    UpgradeWithStar(30);
                }
                else if (heroPref.Level >= 29 && heroPref.Level < 34)
                {
                    UpgradeWithStar(50);
                }
                else if (heroPref.Level >= 34 && heroPref.Level < 39)
                {
                    UpgradeWithStar(90);
                }
                else if (heroPref.Level >= 39 && heroPref.Level < 44)
                {
                    UpgradeWithStar(115);
                }
                else if (heroPref.Level >= 44 && heroPref.Level < 54)
                {
                    UpgradeWithStar(130);
                }
                else if (heroPref.Level >= 54 && heroPref.Level < 59)
                {
                    UpgradeWithStar(190);
                }
                else if (heroPref.Level == 59)
                {
                    UpgradeWithStar(230);
                }
                else
                {
                    Utils.ShowToast("Level is maximum.", 480, 50);
                }
            }
            EventManager.TriggerEvent(EventID.Notification.Hero, null);
		}
		DataManager.Instance.SaveGame ();
		setDetailBtnUpgrade ();
    }

	void UpgradeWithStar(int star)
    {
        if (GameStatic.Star >= star)
        {
            UpgradeLevel();
        }
        else
        {
            Utils.ShowToast("Requirement " + star +" star to upgrade level " + (heroPref.Level + 1) );
        }
    }

    void UpgradeLevel()
    {
        if (heroPref.Soul >= soulCost.upgradeCost[heroPref.Level - 1])
        {
            heroPref.Soul -= soulCost.upgradeCost[heroPref.Level - 1];
            heroPref.Level++;
            GameStatic.TrackingHeroUpgrade++;
            if (heroPref.Id == EnumID.PlayerID.ID_90005)
            {
                GameStatic.getSoldierPref((int)EnumID.SoldierID.ID_61016).Level += 1;
            }
            UnlockSkill();
            setHeroDetail(_idxHero);
            StartCoroutine(CoroutineUtils.WaitSeconds(0.2f, () => {
                sceneWidget.tutorials.GetTutorial(18).Show(OnClickExit, tfCloseButton.position, new Vector2(90, 90));
            }));
        }
        else
        {
            int diamondCost = arrHeroItems[_idxHero].diamondToSoulPrice * soulCost.upgradeCost[heroPref.Level - 1];
            if ((int)GameStatic.Diamond >= diamondCost)
            {
                GameStatic.Diamond = (int)GameStatic.Diamond - diamondCost;
                heroPref.Level++;
                GameStatic.TrackingHeroUpgrade++;
                if (heroPref.Id == EnumID.PlayerID.ID_90005)
                {
                    GameStatic.getSoldierPref((int)EnumID.SoldierID.ID_61016).Level += 1;
                }
                UnlockSkill();
                setHeroDetail(_idxHero);
            }
            else
            {
                Utils.ShowToast("Not enough soul to upgrade.", 480, 50);
            }
        }
        DataManager.Instance.SaveGame();
    }

    void UnlockSkill()
    {
        if (heroPref.Level >= 15)
        {
            heroPref.Skill = 4;
        }
        else if (heroPref.Level >= 10)
        {
            heroPref.Skill = 3;
        }
        else if (heroPref.Level >= 5)
        {
            heroPref.Skill = 2;
        }
        else if (heroPref.Level >= 2)
        {
            heroPref.Skill = 1;
        }
    }

    void setHeroDetail (int idxHero)
	{
		_idxHero = idxHero;
		heroPref = GameStatic.HeroPrefs [_idxHero];
		hp = Formula.CalcHpHero (arrHeroItems [_idxHero].baseHp, arrHeroItems [_idxHero].baseHpRatio, heroPref.Level);
		atk = Formula.CalcAtkHero (arrHeroItems [_idxHero].baseAtk, arrHeroItems [_idxHero].baseAtkRatio, heroPref.Level);
		atkMin = Formula.CalcAtkMinHero (arrHeroItems [_idxHero].baseAtk, arrHeroItems [_idxHero].baseAtkRatio, heroPref.Level);
		atkMax = Formula.CalcAtkMaxHero (arrHeroItems [_idxHero].baseAtk, arrHeroItems [_idxHero].baseAtkRatio, heroPref.Level);
		armor = Formula.CalcArmorHero (arrHeroItems [_idxHero].baseArmor, heroPref.Level);
		atkSpeed = arrHeroItems [_idxHero].atkSpeed;
		frameSelected.localPosition = headTransform [idxHero].localPosition;
		checkSelected.localPosition = headTransform [(int)GameStatic.heroSelected].localPosition + new Vector3(26.5f, -28f, 0);
		imgIconSkill [0].sprite = spriteIconSkill [idxHero].arrSprite [0];
		imgIconSkill [1].sprite = spriteIconSkill [idxHero].arrSprite [1];
		imgIconSkill [2].sprite = spriteIconSkill [idxHero].arrSprite [2];
		imgIconSkill [3].sprite = spriteIconSkill [idxHero].arrSprite [3];

        imgMaskAvatar.DOFade(1f, 0.1f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo).OnComplete(() => {
            imgMaskAvatar.color = new Color(1, 1, 1, 0);
        });
		imgAvatar.sprite = spriteAvatrs [idxHero];
		img_icon_soul.sprite = spriteSouls [idxHero];
		setProperties ();
		setSkillDetail (0);
		setDetailBtnUpgrade ();
	}

    void setProperties()
    {
        if (heroPref.Level < 60)
        {
            txtLevel.text = "Level " + heroPref.Level;
        }
        else
        {
            txtLevel.text = "Max";
        }
        txtHp.text = hp.ToString();
        txtAtk.text = atkMin + " - " + atkMax;
        txtDef.text = armor.ToString();
        txtAs.text = atkSpeed.ToString();
    }

	void setSkillDetail (int idxSkill)
	{
		_idxSkill = idxSkill;
		for (int i = 0; i < imgBgSkill.Length; i++) {
			if (i == idxSkill) {
				imgBgSkill [idxSkill].sprite = spriteSkillPress;
				imgBgSkill [i].SetNativeSize ();
			} else {
				imgBgSkill [i].sprite = spriteSkillNormal;
				imgBgSkill [i].SetNativeSize ();
			}
		}
		imgViewSkill.sprite = spriteIconSkill [_idxHero].arrSprite [idxSkill];
		if (heroPref.Skill > _idxSkill) {
			txtNameSkill.text = "<color=orange>" + arrSkillItems [_idxHero].arrSkill [_idxSkill].Name (GameStatic.language) + "</color>";
		} else {
			txtNameSkill.text = "<color=orange>" + arrSkillItems [_idxHero].arrSkill [_idxSkill].Name (GameStatic.language) + "</color> <color=lime>(Level unlock " + lvlUnlockSkill [_idxSkill] + ")</color>";
		}
		switch (_idxHero) {
		case 0:
			setDetail0 ();
			break;
		case 1:
			setDetail1 ();
			break;
		case 2:
			setDetail2 ();
			break;
		case 3:
			setDetail3 ();
			break;
		case 4:
			setDetail4 ();
			break;
		case 5:
			setDetail5 ();
			break;
		case 6:
			setDetail6 ();
			break;
		default:
			break;
		}
	}

	private void setDetail0 ()
	{
		string[] args;
		switch (_idxSkill) {
		case 0:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg1 = Mathf.RoundToInt(int.Parse(args[0]) * atk);
                int arg2 = int.Parse(args[1]);
			txtDescSkill.text = string.Format (desc, arg1, arg2);
			break;
		case 1:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc1 = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg3 = int.Parse(args[0]);
                int arg4 = int.Parse(args[1]);
                int arg5 = int.Parse(args[2]);
                txtDescSkill.text = string.Format(desc1, arg3, arg4, arg5);
			break;
		case 2:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc2 = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg7 = Mathf.RoundToInt(float.Parse(args[0]) * atk);
                int arg8 = int.Parse(args[1]);
                txtDescSkill.text = string.Format(desc2, arg7, arg8);
			break;
		case 3:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc3 = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg10 = int.Parse(args[0]);
                int arg11 = int.Parse(args[1]);
                txtDescSkill.text = string.Format(desc3, arg10, arg11);
			break;
		default:
			break;
		}
	}

	private void setDetail1 ()
	{
		string[] args;
		switch (_idxSkill) {
		case 0:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg1 = int.Parse(args[0]);
                int arg2 = Mathf.RoundToInt(int.Parse(args[1]) * atk);
			txtDescSkill.text = string.Format (desc, arg1, arg2);
			break;
		case 1:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc1 = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg3 = int.Parse(args[0]);
                int arg4 = int.Parse(args[1]);
                txtDescSkill.text = string.Format(desc1, arg3, arg4);
			break;
		case 2:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc2 = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg6 = Mathf.RoundToInt(float.Parse(args[0]) * atk);
                txtDescSkill.text = string.Format(desc2, arg6);
			break;
		case 3:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc3 = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg7 = int.Parse(args[0]);
                int arg8 = int.Parse(args[1]);
                txtDescSkill.text = string.Format(desc3, arg7, arg8);
			break;
		default:
			break;
		}
	}

	private void setDetail2 ()
	{
		string[] args;
		switch (_idxSkill) {
		case 0:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg1 = Mathf.RoundToInt(float.Parse(args[0]) * atk);
                int arg2 = int.Parse(args[1]);
			txtDescSkill.text = string.Format (desc, arg1, arg2);
			break;
		case 1:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc1 = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg3 = Mathf.RoundToInt(float.Parse(args[0]) * atk);
                int arg4 = int.Parse(args[1]);
                int arg5 = int.Parse(args[2]);
                txtDescSkill.text = string.Format(desc1, arg3, arg4, arg5);
			break;
		case 2:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc2 = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg7 = Mathf.RoundToInt(float.Parse(args[0]) * atk);
                int arg8 = int.Parse(args[1]);
                txtDescSkill.text = string.Format(desc2, arg7, arg8);
			break;
		case 3:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc3 = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg10 = int.Parse(args[0]);
                int arg11 = int.Parse(args[1]);
                int arg12 = int.Parse(args[2]);
                int arg13 = int.Parse(args[3]);
                txtDescSkill.text = string.Format(desc3, arg10, arg11, arg12, arg13);
			break;
		default:
			break;
		}
	}

	private void setDetail3 ()
	{
		string[] args;
		switch (_idxSkill) {
		case 0:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg1 = Mathf.RoundToInt(float.Parse(args[0]) * atk);
                int arg2 = int.Parse(args[1]);
			txtDescSkill.text = string.Format (desc, arg1, arg2);
			break;
		case 1:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc1 = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg3 = Mathf.RoundToInt(float.Parse(args[0]) * atk);
                int arg4 = Mathf.RoundToInt(float.Parse(args[1]) * hp);
                int arg5 = int.Parse(args[2]);
                txtDescSkill.text = string.Format(desc1, arg3, arg4, arg5);
			break;
		case 2:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc2 = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg6 = int.Parse(args[0]);
                int arg7 = int.Parse(args[1]);
                txtDescSkill.text = string.Format(desc2, arg6, arg7);
			break;
		case 3:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc3 = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg9 = int.Parse(args[0]);
                int arg10 = int.Parse(args[1]);
                int arg11 = int.Parse(args[2]);
                txtDescSkill.text = string.Format(desc3, arg9, arg10, arg11);
			break;
		default:
			break;
		}
	}

	private void setDetail4 ()
	{
		string[] args;
		switch (_idxSkill) {
		case 0:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg1 = int.Parse(args[0]);
                int arg2 = Mathf.RoundToInt(float.Parse(args[1]) * atk);
			txtDescSkill.text = string.Format (desc, arg1, arg2);
			break;
		case 1:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc1 = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg3 = Mathf.RoundToInt(float.Parse(args[0]) * atk);
                int arg4 = int.Parse(args[1]);
                txtDescSkill.text = string.Format(desc1, arg3, arg4);
			break;
		case 2:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc2 = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg6 = int.Parse(args[0]);
                txtDescSkill.text = string.Format(desc2, arg6);
			break;
		case 3:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc3 = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg7 = Mathf.RoundToInt(float.Parse(args[0]) * atk);
                int arg8 = int.Parse(args[1]);
                int arg9 = Mathf.RoundToInt(float.Parse(args[2]) * hp);
                int arg10 = Mathf.RoundToInt(float.Parse(args[3]) * atk);
                int arg11 = int.Parse(args[1]);
                txtDescSkill.text = string.Format(desc3, arg7, arg8, arg9, arg10, arg11);
			break;
		default:
			break;
		}
	}

	private void setDetail5 ()
	{
		string[] args;
		switch (_idxSkill) {
		case 0:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg1 = Mathf.RoundToInt(float.Parse(args[0]) * atk);
                int arg2 = int.Parse(args[1]);
                int arg3 = int.Parse(args[2]);
                txtDescSkill.text = string.Format(desc, arg1, arg2, arg3);
			break;
		case 1:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc1 = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg4 = int.Parse(args[0]);
                int arg5 = Mathf.RoundToInt(float.Parse(args[1]) * atk);
                txtDescSkill.text = string.Format(desc1, arg4, arg5);
			break;
		case 2:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc2 = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg6 = Mathf.RoundToInt(float.Parse(args[0]) * atk);
                txtDescSkill.text = string.Format(desc2, arg6);
			break;
		case 3:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc3 = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg7 = Mathf.RoundToInt(float.Parse(args[0]) * atk);
                int arg8 = int.Parse(args[1]);
                txtDescSkill.text = string.Format(desc3, arg7, arg8);
			break;
		default:
			break;
		}
	}

	private void setDetail6 ()
	{
		string[] args;
		switch (_idxSkill) {
		case 0:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg1 = Mathf.RoundToInt(float.Parse(args[0]) * atk);
                int arg2 = int.Parse(args[1]);
                txtDescSkill.text = string.Format(desc, arg1, arg2);
			break;
		case 1:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc1 = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg3 = Mathf.RoundToInt(float.Parse(args[0]) * atk);
                txtDescSkill.text = string.Format(desc1, arg3);
			break;
		case 2:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc2 = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg4 = int.Parse(args[0]);
                int arg5 = int.Parse(args[1]);
                int arg6 = int.Parse(args[2]);
                txtDescSkill.text = string.Format(desc2, arg4, arg5, arg6);
			break;
		case 3:
                args = arrSkillItems[_idxHero].arrSkill[_idxSkill].args.Split('|');
                var desc3 = newLineReplace(arrSkillItems[_idxHero].arrSkill[_idxSkill].Desc(GameStatic.language));
                int arg7 = Mathf.RoundToInt(float.Parse(args[0]) * atk);
                int arg8 = int.Parse(args[1]);
                txtDescSkill.text = string.Format(desc3, arg7, arg8);
			break;
		default:
			break;
		}
	}

    string newLineReplace(string InText)
	{
		bool loop = true;
		while (loop) {
			int idx = InText.IndexOf ("\\n");
			if (idx != -1) {
				InText = InText.Remove (idx, 2);
				InText = InText.Insert (idx, "\n");
			} else {
				loop = false;
			}
		}
		return InText;
	}
    
    void setDetailBtnUpgrade()
    {
        if (_idxHero == (int)GameStatic.heroSelected)
        {
			txtDiamond.gameObject.SetActive (true);
            txtBtnUpgrade.text = "UPGRADE";
            #if UNITY_ANDROID || UNITY_IPHONE
            if (Application.systemLanguage == SystemLanguage.Vietnamese) {
				txtDiamond.text = "Sử dụng <color=lime>" + arrHeroItems[_idxHero].diamondToSoulPrice * soulCost.upgradeCost[heroPref.Level - 1] + "</color> (diamond) để nâng cấp";
            }
            else {
                txtDiamond.text = "Use <color=lime>" + arrHeroItems[_idxHero].diamondToSoulPrice * soulCost.upgradeCost[heroPref.Level - 1] + "</color> (diamond) to upgrade";
            }
            #else
            if (Application.systemLanguage == SystemLanguage.Vietnamese) {
                txtDiamond.text = "Sử dụng <color=lime>" + arrHeroItems[_idxHero].diamondToSoulPrice * soulCost.upgradeCost[heroPref.Level - 1] + "</color> (diamond) để nâng cấp";
            }
            else {
                txtDiamond.text = "Use <color=lime>" + arrHeroItems[_idxHero].diamondToSoulPrice * soulCost.upgradeCost[heroPref.Level - 1] + "</color> (diamond) to upgrade";
            }
            #endif
            if (heroPref.Soul >= soulCost.upgradeCost [heroPref.Level - 1]) {
				txtSoul.text = "<color=lime>"+ heroPref.Soul + "</color>" + "<color=lime>/" + soulCost.upgradeCost [heroPref.Level - 1]+ "</color>";
			} else {
				txtSoul.text = "<color=red>"+ heroPref.Soul + "/" + "</color>"+ "<color=lime>" + soulCost.upgradeCost [heroPref.Level - 1] + "</color>";
			}
			img_btn_upgrade.sprite = gui_btn_unlock;
        }
        else
        {
            if (heroPref.Unlock == 1)
            {
                txtBtnUpgrade.text = "SELECT";
				txtSoul.text = "<color=lime>"+ heroPref.Soul + "</color>";
				txtDiamond.gameObject.SetActive (false);
				img_btn_upgrade.sprite = gui_btn_unlock;
            }
			else
			{
				switch (_idxHero) {
				case 1:
					img_btn_upgrade.sprite = gui_btn_unlock;
                    txtBtnUpgrade.text = "(diamond)" + unlockCost [_idxHero];
					break;
				case 2:
					img_btn_upgrade.sprite = gui_btn_lock;
                    txtBtnUpgrade.text = "Locked";
					break;
				case 3:
					img_btn_upgrade.sprite = gui_btn_unlock;
                    txtBtnUpgrade.text = "(diamond)" + unlockCost [_idxHero];
					break;
				case 4:
					img_btn_upgrade.sprite = gui_btn_unlock;
                    txtBtnUpgrade.text = "(diamond)" + unlockCost [_idxHero];
					break;
				case 5:
					img_btn_upgrade.sprite = gui_btn_unlock;
                    txtBtnUpgrade.text = "(diamond)" + unlockCost [_idxHero];
					break;
				case 6:
					img_btn_upgrade.sprite = gui_btn_lock;
					txtBtnUpgrade.text = "VIP 3 Unlock"; 
					break;
				default:
					break;
				}
				txtSoul.text = "<color=lime>"+ heroPref.Soul + "</color>";
				txtDiamond.gameObject.SetActive (false);
            }
        }
    }
}

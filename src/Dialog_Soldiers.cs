/*
 * A Unity dialog that shows one soldier at a time and lets the player unlock it against a star
 * total or raise its level with souls or diamonds. OnEnable slides the panel in and selects index
 * 0. setSummonDetail caches currentIdx, soldierBase, soldierPref, prevSoldierPref and soulCost,
 * and OnClickBtnUpgrade and UpgradeLevel read those cached values, so a soldier must be selected
 * before any upgrade. After every upgrade press the detail view is rebuilt and a soldier
 * notification event fires. OnNotification separately scans the stored soldier records for any
 * affordable action.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Dialog_Soldiers : MonoBehaviour
{
	[SerializeField]
	private Image panel;

	[SerializeField]
	private Transform root;

	[SerializeField]
	private Vector2 end;

	[SerializeField]
	private Color color;

	[SerializeField]
	private Transform preview;

	[SerializeField]
	private GuiIconSoldier[] guiIconSoldier;

	[SerializeField]
	private Transform tfUpgradeButton;

	[SerializeField]
	private Transform tfCloseButton;

	[SerializeField]
	private Image imgIconDetail;

	[SerializeField]
	private Image[] imgBorderIcons;

	[SerializeField]
	private Sprite spriteNormal;

	[SerializeField]
	private Sprite spriteSelected;

	[SerializeField]
	private Sprite[] spriteIconDetails;

	[SerializeField]
	private Text txtLvl;

	[SerializeField]
	private Text txtHp;

	[SerializeField]
	private Text txtDmg;

	[SerializeField]
	private Text txtDef;

	[SerializeField]
	private Text txtSoul;

	[SerializeField]
	private Text txtBtnUpgrade;

	[SerializeField]
	private Text txtName;

	[SerializeField]
	private Text txtSkillDesc;

	[SerializeField]
	private Image imgIconSoul;

	[SerializeField]
	private Sprite[] spriteIconSouls;

	[SerializeField]
	private SoldierItemBase[] arrSoldierItems;

	[SerializeField]
	private Text txtTipDiamond;

	private int currentIdx;

	private SoldierItemBase soldierBase;

	private SoldierPrefs prevSoldierPref;

	private SoldierPrefs soldierPref;

	private int soulCost;

	private void OpenDialog()
	{
		// end.x follows the camera so the panel settles centered on the current view. root keeps
		// its own y, so From() slides it from end to that y.
		end = new Vector2(Camera.main.transform.position.x, end.y);
		root.position = new Vector2(end.x, root.position.y);
		root.gameObject.SetActive(value: true);
		panel.color = color;
		root.DOMove(end, 0.5f).From().SetEase(Ease.OutBack)
			.OnComplete(delegate
			{
				panel.DOFade(0.5f, 0.5f);
				// Tutorial 5 points at the upgrade button only once the slide-in has finished.
				SceneWidget.Instance.tutorials.GetTutorial(5).Show(OnClickBtnUpgrade, tfUpgradeButton.position, new Vector2(150f, 80f));
			});
	}

	private void CloseDialog()
	{
		// root slides back to end and is hidden. The whole object is deactivated only after the
		// fade, so OnEnable reruns OpenDialog on the next activation.
		root.DOMove(end, 0.5f).SetEase(Ease.InBack).OnComplete(delegate
		{
			root.gameObject.SetActive(value: false);
			root.position = Vector2.zero;
			panel.DOFade(0f, 0.5f).OnComplete(delegate
			{
				base.gameObject.SetActive(value: false);
			});
			SceneWidget.Instance.ShowTutorial7();
		});
	}

	private void OnEnable()
	{
		OpenDialog();
		setSummonDetail(0);
	}

	public bool OnNotification()
	{
		// Checks 15 entries, so SoldierPrefs and arrSoldierItems need at least 15. A locked
		// soldier counts if stars reach its cost. An unlocked one below 60 counts if souls cover
		// round(baseSoul * 1.08^Level), e.g. baseSoul 10 at level 5 gives 10 * 1.469 ≈ 14.69,
		// rounded to 15.
		for (int i = 0; i < 15; i++)
		{
			if (GameStatic.SoldierPrefs[i].Unlock == 0)
			{
				if (GameStatic.Star >= arrSoldierItems[i].cost)
				{
					return true;
				}
				continue;
			}
			if (GameStatic.SoldierPrefs[i].Level < 60)
			{
				int soulNeeded = Mathf.RoundToInt(arrSoldierItems[i].baseSoul * Mathf.Pow(1.08f, GameStatic.SoldierPrefs[i].Level));
				if (GameStatic.SoldierPrefs[i].Soul >= soulNeeded)
				{
					return true;
				}
			}
		}
		return false;
	}

	public void OnClickExit()
	{
		SoundManager.Play("ButtonClickSFX");
		CloseDialog();
	}

	public void OnClickItemSoldier(int idx)
	{
		SoundManager.Play("ButtonClickSFX2");
		setSummonDetail(idx);
	}

	public void OnClickBtnUpgrade()
	{
		SoundManager.Play("ButtonClickSFX2");
		if (soldierPref.Unlock == 0)
		{
			if (GameStatic.Star >= soldierBase.cost)
			{
				// Indices 0, 5 and 10 start a group of five and need no predecessor. For example,
				// index 7 requires index 6 unlocked, but index 5 does not.
				if (prevSoldierPref != null && prevSoldierPref.Unlock == 0 && currentIdx % 5 != 0)
				{
					Utils.ShowToast("Must unlock " + prevSoldierPref.Name + " first");
					return;
				}
				soldierPref.Unlock = 1;
				guiIconSoldier[currentIdx].doUnLock();
				StartCoroutine(CoroutineUtils.WaitSeconds(0.2f, delegate
				{
					SceneWidget.Instance.tutorials.GetTutorial(6).Show(OnClickExit, tfCloseButton.position, new Vector2(90f, 90f));
				}));
			}
			else
			{
				Utils.ShowToast("Not enough star to unlock this soldier");
			}
		}
		else if (soldierPref.Level < 19)
		{
			UpgradeLevel();
		}
		else if (soldierPref.Level >= 19 && soldierPref.Level < 24)
		{
			UpgradeWithStar(9);
		}
		else if (soldierPref.Level >= 24 && soldierPref.Level < 29)
		{
			UpgradeWithStar(30);
		}
		else if (soldierPref.Level >= 29 && soldierPref.Level < 34)
		{
			UpgradeWithStar(50);
		}
		else if (soldierPref.Level >= 34 && soldierPref.Level < 39)
		{
			UpgradeWithStar(90);
		}
		else if (soldierPref.Level >= 39 && soldierPref.Level < 44)
		{
			UpgradeWithStar(115);
		}
		else if (soldierPref.Level >= 44 && soldierPref.Level < 54)
		{
			UpgradeWithStar(130);
		}
		else if (soldierPref.Level >= 54 && soldierPref.Level < 59)
		{
			UpgradeWithStar(190);
		}
		else if (soldierPref.Level == 59)
		{
			UpgradeWithStar(230);
		}
		else
		{
			Utils.ShowToast("Level is maximum.", 480, 50);
		}
		// Runs after every branch so texts and soulCost reflect the new level.
		setSummonDetail(currentIdx);
		EventManager.TriggerEvent(EventID.Notification.Soldier);
	}

	/// <summary>
	/// star is a minimum total the player must hold; it is not subtracted here.
	/// </summary>
	private void UpgradeWithStar(int star)
	{
		if (GameStatic.Star >= star)
		{
			UpgradeLevel();
		}
		else
		{
			Utils.ShowToast("Requires " + star + " stars to upgrade level " + (soldierPref.Level + 1));
		}
	}

	private void UpgradeLevel()
	{
		// Souls are used first. Otherwise the diamond price is round(soulCost * ratioDiamond),
		// e.g. 15 souls at ratio 2 costs 30 diamonds.
		if (soldierPref.Soul >= soulCost)
		{
			soldierPref.Soul -= soulCost;
			soldierPref.Level++;
			// Leveling these ids also raises the level of a linked soldier record.
			if (soldierPref.Id == 62003)
			{
				GameStatic.getSoldierPref(62007).Level++;
			}
			else if (soldierPref.Id == 62004)
			{
				GameStatic.getSoldierPref(62006).Level++;
			}
			// Only stats are redrawn here. soulCost and the button text are refreshed when
			// OnClickBtnUpgrade calls setSummonDetail afterwards.
			setProperties();
		}
		else if ((int)GameStatic.Diamond >= Mathf.RoundToInt(soulCost * soldierBase.ratioDiamond))
		{
			GameStatic.Diamond -= Mathf.RoundToInt(soulCost * soldierBase.ratioDiamond);
			soldierPref.Level++;
			if (soldierPref.Id == 62003)
			{
				GameStatic.getSoldierPref(62007).Level++;
				Debug.Log(GameStatic.getSoldierPref(62007).Level);
			}
			else if (soldierPref.Id == 62004)
			{
				GameStatic.getSoldierPref(62006).Level++;
			}
			setProperties();
		}
		else if (Application.systemLanguage == SystemLanguage.Vietnamese)
		{
			Utils.ShowToast("Không đủ linh hồn để nâng cấp", 480, 50);
		}
		else
		{
			Utils.ShowToast("Not enough soul to upgrade.", 480, 50);
		}
	}

	private void setSummonDetail(int idx)
	{
		currentIdx = idx;
		soldierBase = arrSoldierItems[currentIdx];
		// At index 0 prevSoldierPref keeps its old value. The unlock check ignores it there, since
		// 0 % 5 is 0.
		if (currentIdx > 0)
		{
			prevSoldierPref = GameStatic.getSoldierPref((int)guiIconSoldier[currentIdx - 1].summonID);
		}
		soldierPref = GameStatic.getSoldierPref((int)guiIconSoldier[currentIdx].summonID);
		// Same cost curve as OnNotification: it grows 8% per level.
		soulCost = Mathf.RoundToInt(soldierBase.baseSoul * Mathf.Pow(1.08f, soldierPref.Level));
		// Assumes exactly 15 border images; only the chosen one gets the selected sprite.
		for (int i = 0; i < 15; i++)
		{
			if (i == idx)
			{
				imgBorderIcons[idx].sprite = spriteSelected;
			}
			else
			{
				imgBorderIcons[i].sprite = spriteNormal;
			}
		}
		imgIconDetail.sprite = spriteIconDetails[idx];
		imgIconSoul.sprite = spriteIconSouls[idx];
		// Removes the previous preview model before loading the prefab named by the index.
		if (preview.childCount > 0)
		{
			UnityEngine.Object.Destroy(preview.GetChild(0).gameObject);
		}
		GameObject prefab = Resources.Load<GameObject>("ui/npc/summon/" + idx);
		GameObject model = UnityEngine.Object.Instantiate(prefab);
		// SetParent keeps world placement by default, so local position and scale are reset right
		// after.
		model.transform.SetParent(preview);
		model.transform.localPosition = Vector3.zero;
		model.transform.localScale = Vector3.one;
		setProperties();
		setDetailBtnUpgrade();
	}

	private void setProperties()
	{
		// Level 60 shows as Max, matching the upgrade cap.
		if (soldierPref.Level < 60)
		{
			txtLvl.text = "Level. " + soldierPref.Level;
		}
		else
		{
			txtLvl.text = "Max";
		}
		txtHp.text = Formula.CalcHpSoldier(soldierBase.baseHp, soldierPref.Level).ToString();
		txtDmg.text = Formula.CalcMinAtkSoldier(soldierBase.baseAtk, soldierPref.Level) + "-" + Formula.CalcMaxAtkSoldier(soldierBase.baseAtk, soldierPref.Level);
		txtDef.text = Formula.CalcArmorSoldier(soldierBase.baseArmor, soldierPref.Level).ToString();
		txtName.text = soldierBase.m_name;
		txtSkillDesc.text = soldierBase.SkillDesc(GameStatic.language);
	}

	private void setDetailBtnUpgrade()
	{
		// A locked soldier shows only its soul count, and the button reads UNLOCK.
		if (soldierPref.Unlock == 0)
		{
			txtTipDiamond.gameObject.SetActive(value: false);
			txtSoul.text = "<color=lime>" + soldierPref.Soul + "</color>";
			txtBtnUpgrade.text = "UNLOCK";
			return;
		}
		txtBtnUpgrade.text = "UPGRADE";
		// With enough souls, the counter shows green and the diamond tip is hidden. Otherwise the
		// tip shows the diamond price that UpgradeLevel would charge.
		if (soldierPref.Soul >= soulCost)
		{
			txtTipDiamond.gameObject.SetActive(value: false);
			txtSoul.text = "<color=lime>" + soldierPref.Soul + "</color><color=lime>/" + soulCost + "</color>";
			return;
		}
		txtTipDiamond.gameObject.SetActive(value: true);
		if (Application.systemLanguage == SystemLanguage.Vietnamese)
		{
			txtTipDiamond.text = "Sử dụng <color=lime>" + Mathf.RoundToInt(soulCost * soldierBase.ratioDiamond) + "</color> (diamond) để nâng cấp";
		}
		else
		{
			txtTipDiamond.text = "Use <color=lime>" + Mathf.RoundToInt(soulCost * soldierBase.ratioDiamond) + "</color> (diamond) to upgrade this soldier";
		}
		txtSoul.text = "<color=red>" + soldierPref.Soul + "/</color><color=lime>" + soulCost + "</color>";
	}
}

/*
 * Shows one summon-unlock button as locked or unlocked and lets the player spend gold to unlock
 * the next summon. Each lookup uses GameStatic.levelCampA as an index into parallel arrays: summon
 * ID, cost, icon and target BtnSummon slot. OnEnable runs InitView to pick Active or UnActive,
 * then listens for gold changes to dim the icon. A purchase deducts gold, sets up the summon
 * button, raises levelCampA, recomputes camp HP and fires close-UI and upgrade-success events.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BtnUnlockSummon : MonoBehaviour
{
    public GameObject lockObject;
    public GameObject unlockObject;
    public Image icon;
    public Text txtCost;
    public Sprite[] icons;
    /// <summary>
    /// arrSummonID, arrBtnSummon, arrCost and icons are read in parallel at index levelCampA, so
    /// each needs an entry for every level reachable while this button is enabled.
    /// </summary>
    public EnumID.SoldierID[] arrSummonID;
    public BtnSummon[] arrBtnSummon;
    public int[] arrCost;
    public int summonType;
    private GameManager gm;
    /// <summary>
    /// Set only by Active and UnActive; both purchase paths return early while it is false.
    /// </summary>
    private bool _canPress;
    private Color color = Color.white;

    public bool CanPress
    {
        get
        {
            return _canPress;
        }
    }

    private void InitView()
    {
        if (gm == null)
            gm = GameManager.Instance;

        // Writes CurrentGold back so it holds its own value again.
        GameStatic.CurrentGold = GameStatic.CurrentGold;

        SoldierPrefs soldierPref = GameStatic.getSoldierPref((int)arrSummonID[(int)GameStatic.levelCampA]);

        // Gates run in order: the CompletedFullUnit mission, the soldier's Unlock flag, mission 1,
        // then CompletedPackUnitAssign. Failing that last one makes the stage's mission package
        // decide.
        if (!gm.GetMissionStatus(Mission.MissionKeys.CompletedFullUnit))
        {
            UnActive();
            return;
        }
        else
        {
            if (soldierPref.Unlock == 0)
            {
                UnActive();
            }
            else
            {
                if (!gm.GetMissionStatus(1))
                {
                    UnActive();
                }
                else
                {
                    if (!gm.GetMissionStatus(Mission.MissionKeys.CompletedPackUnitAssign))
                    {
                        BaseMission mission = GameManager.Instance.GetMissionType((int)GameStatic.curStageNum);
                        // Outside Hard and Impossible mode, neither Active nor UnActive runs here,
                        // so the button keeps whatever state it had.
                        if (GameStatic.curStageMode == GameStatic.Mode.Hard)
                        {
                            DetectMission1(mission.Package1);
                        }
                        else if (GameStatic.curStageMode == GameStatic.Mode.Impossible)
                        {
                            DetectMission2(mission.Package2);
                        }
                    }
                    else
                    {
                        Active();
                    }
                }
            }
        }
        // The early return above skips this, so the tutorial only appears once CompletedFullUnit
        // is done. Its click callback is onClickUnlockSummon0.
        base.StartCoroutine(CoroutineUtils.WaitSeconds(0.167f, delegate
        {
            if (this.summonType == 1)
            {
                this.gm.tutorials.GetTutorial((int)TutorialId.UnlockCloseSummonFirstTime).Show(new System.Action(this.onClickUnlockSummon0), base.transform.position, new Vector2(100f, 100f));
            }
        }));
    }

    /// <summary>
    /// The first match calls Active and stops, so the final state is unlocked if the ID is anywhere
    /// in the array. Example: IDs [3, 7] with summon ID 7 gives UnActive then Active. An empty
    /// array changes nothing.
    /// </summary>
    private void DetectMission1(BaseMissionType package1)
    {
        for (int i = 0; i < package1.IDHeroArray.Length; i++)
        {
            if ((int)arrSummonID[(int)GameStatic.levelCampA] == package1.IDHeroArray[i])
            {
                Active();
                break;
            }
            else
            {
                UnActive();
            }
        }
    }

    /// <summary>
    /// The break only leaves the inner loop, so later packages are still scanned. Each entry
    /// checked after a match calls UnActive again. Example: packages [[7], [2]] with ID 7 end in
    /// UnActive.
    /// </summary>
    private void DetectMission2(BaseMissionType[] package2)
    {
        for (int i = 0; i < package2.Length; i++)
        {
            if (package2[i].IDHeroArray != null && package2[i].IDHeroArray.Length > 0)
            {
                for (int j = 0; j < package2[i].IDHeroArray.Length; j++)
                {
                    if ((int)arrSummonID[(int)GameStatic.levelCampA] == package2[i].IDHeroArray[j])
                    {
                        Active();
                        break;
                    }
                    else
                    {
                        UnActive();
                    }
                }
            }
        }
    }

    private void Active()
    {
        _canPress = true;
        lockObject.SetActive(false);
        unlockObject.SetActive(true);

        // Example: at level 2 with arrCost[2] = 500 the label reads "$500".
        txtCost.text = "$" + arrCost[(int)GameStatic.levelCampA];
        icon.sprite = icons[(int)GameStatic.levelCampA];
    }

    private void UnActive()
    {
        _canPress = false;
        lockObject.SetActive(true);
        unlockObject.SetActive(false);
    }

    private void OnEnable()
    {
        InitView();
        // Registered after InitView. Icon alpha is only updated when a gold event arrives.
        EventManager.RegisterListener(EventID.Currency.gold, OnGoldValue);
    }

    private void OnDisable()
    {
        EventManager.RemoveListener(EventID.Currency.gold, OnGoldValue);
    }

    private void OnGoldValue(EventParam param)
    {
        // Levels 5 and above skip the check, leaving the alpha as last set.
        if (GameStatic.levelCampA < 5)
        {
            if (GameStatic.CurrentGold >= arrCost[(int)GameStatic.levelCampA])
            {
                // Only alpha changes on the shared white color: 1 when gold covers the cost, 0.25
                // otherwise.
                color.a = 1f;
                icon.color = color;
            }
            else
            {
                color.a = 0.25f;
                icon.color = color;
            }
        }
    }

    /// <summary>
    /// summonNational is passed to the target BtnSummon.
    /// </summary>
    public void OnCickUnlockSummon(int summonNational)
    {
        if (!_canPress)
            return;

        if (GameStatic.CurrentGold >= arrCost[(int)GameStatic.levelCampA])
        {
            GameStatic.CurrentGold -= arrCost[(int)GameStatic.levelCampA];
            arrBtnSummon[(int)GameStatic.levelCampA].InitView(summonNational, arrSummonID[(int)GameStatic.levelCampA]);
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("int", summonType);
            param.Add("enum", (int)arrSummonID[(int)GameStatic.levelCampA]);
            // param is filled before the increment, so it carries the ID just bought. HP is then
            // recomputed for the new level, and both max and current HP are reset.
            GameStatic.levelCampA++;
            ++GameStatic.TrackingCastleUpgrade;
            GameStatic.HpCampA = GameStatic.CurrentHpCampA = Formula.CalcHpTowerA((int)GameStatic.levelCampA);
            EventManager.TriggerEvent(EventID.CampA.CLOSE_UI, null);
            EventManager.TriggerEvent(EventID.CampA.UPGRADE_SUCCESS, param);
        }
    }
    /// <summary>
    /// Tutorial callback: the same purchase with nation 0, but TrackingCastleUpgrade is not
    /// incremented.
    /// </summary>
    private void onClickUnlockSummon0()
    {
        if (!_canPress)
            return;

        if (GameStatic.CurrentGold >= arrCost[(int)GameStatic.levelCampA])
        {
            GameStatic.CurrentGold -= arrCost[(int)GameStatic.levelCampA];
            arrBtnSummon[(int)GameStatic.levelCampA].InitView(0, arrSummonID[(int)GameStatic.levelCampA]);
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("int", summonType);
            param.Add("enum", (int)arrSummonID[(int)GameStatic.levelCampA]);
            GameStatic.levelCampA++;
            GameStatic.HpCampA = GameStatic.CurrentHpCampA = Formula.CalcHpTowerA((int)GameStatic.levelCampA);
            EventManager.TriggerEvent(EventID.CampA.CLOSE_UI, null);
            EventManager.TriggerEvent(EventID.CampA.UPGRADE_SUCCESS, param);
        }
    }
}

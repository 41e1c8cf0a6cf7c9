/*
 * Runs one summon button. It pays gold to spawn the soldier for summonID, starts a cooldown that
 * drains the mask, and raises its own price by 50 + 50 × type after each summon. In harder stage
 * modes, mission packages can multiply the starting price. A summonID-keyed event lowers the price
 * by the same step, and gold events tint the icon by affordability.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class BtnSummon : MonoBehaviour
{
    public Image frame;
    public Image icon;
    public Image mask;
    public Text txtGold;
    public Sprite[] icons;
    public int timeCooldown;
    public int cost;

    private bool isCooldown;
    private float rateRatio;
    private EnumID.SoldierID summonID;
    private Color color = Color.white;
    private int type;

    private int summonNational;

    public void InitView(int summonNational, EnumID.SoldierID summonId)
    {
        // SetActive comes last, so if the object starts inactive, Awake and OnEnable first run
        // with this summonID already set.
        this.summonNational = summonNational;
        this.summonID = summonId;
        icon.sprite = icons[summonNational];
        gameObject.SetActive(true);
    }

    private void Awake()
    {
        type = GameStatic.getSoldierPref((int)summonID).Type;
    }

    private void Start()
    {
        transform.DOLocalMoveY(50, 0.5f).SetEase(Ease.OutBack);
        // Mask drain step: e.g. timeCooldown 10 gives rateRatio 0.1, and each Blink step subtracts
        // 0.1 / 10 = 0.01.
        rateRatio = timeCooldown / 100f;

        // Price multipliers apply only while mission 16's status is false, before the first price
        // is shown.
        if (!GameManager.Instance.GetMissionStatus(16))
        {
            var mission = GameManager.Instance.GetMissionType(GameStatic.curStageNum);
            if (GameStatic.curStageMode == GameStatic.Mode.Hard)
            {
                DetectMission1(mission.Package1);
            }
            else if (GameStatic.curStageMode == GameStatic.Mode.Impossible)
            {
                DetectMission2(mission.Package2);
            }
        }

        SetCost();
    }

    private void DetectMission1(BaseMissionType package1)
    {
        for (int i = 0; i < package1.IDHeroArray.Length; i++)
        {
            if (type == package1.IDHeroArray[i])
            {
                // There is no break, so each matching entry multiplies again: cost 100 with
                // RatioGold 2 listed twice becomes 400.
                cost *= package1.RatioGold;
            }
        }
    }

    private void DetectMission2(BaseMissionType[] package2)
    {
        for (int i = 0; i < package2.Length; i++)
        {
            if (package2[i].IDHeroArray != null && package2[i].IDHeroArray.Length > 0)
            {
                for (int j = 0; j < package2[i].IDHeroArray.Length; j++)
                {
                    if (type == package2[i].IDHeroArray[j])
                    {
                        cost *= package2[i].RatioGold;
                    }
                }
            }
        }
    }

    private void OnEnable()
    {
        EventManager.RegisterListener(EventID.Currency.gold, OnGoldValue);
        EventManager.RegisterListener(summonID, OnSummonChange);
    }

    private void OnDisable()
    {
        EventManager.RemoveListener(EventID.Currency.gold, OnGoldValue);
        EventManager.RemoveListener(summonID, OnSummonChange);
    }

    private void SetCost()
    {
        txtGold.text = string.Empty + cost;
    }

    #region Event
    private void OnGoldValue(EventParam param)
    {
        // The icon is full white when affordable and quarter grey otherwise; on each affordable
        // gold event, the nation 0 button also calls tutorial 11's Show.
        if (GameStatic.CurrentGold >= cost)
        {
            color.r = 1;
            color.g = 1;
            color.b = 1;
            icon.color = color;

            if(summonNational == 0)
            {
                GameManager.Instance.tutorials.GetTutorial(11).Show(OnClickSummon,
                    transform.position, new Vector2(100, 100));
            }
        }
        else
        {
            color.r = 0.25f;
            color.g = 0.25f;
            color.b = 0.25f;
            icon.color = color;
        }
    }

    private void OnSummonChange(EventParam param)
    {
        // Undoes one summon step; e.g. type 2 lowers cost by 150.
        cost -= (50 + (50 * type));
        SetCost();
    }
    #endregion

    public void OnClickSummon()
    {
        // Needs both no running cooldown and enough gold; otherwise the click is ignored.
        if (!isCooldown && GameStatic.CurrentGold >= cost)
        {
            GameStatic.CurrentGold -= cost;

            isCooldown = true;
            mask.fillAmount = 1;
            StartCoroutine(CoroutineUtils.Blink(timeCooldown, rateRatio, (resultBool) => mask.fillAmount -= rateRatio / timeCooldown, () =>
            {
                isCooldown = false;
            }));

            GameManager.Instance.PoolSpawnSoldierWithEffect(GameManager.Instance.soldierResources[(int)summonID]);

            // The price rises after the spawn, e.g. type 1 adds 100, so the next summon costs
            // more.
            cost += (50 + (50 * type));
            SetCost();

            ++GameStatic.TrackingDailySoldierCalled;
        }
    }
}

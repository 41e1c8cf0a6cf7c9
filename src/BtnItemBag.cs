/*
 * Drives one bag-item button for the slot GameStatic.ItemBagPrefs[index], showing its stock or,
 * when the stock is empty, the txtDiamond object. A click selects the item, first buying one with
 * cost diamonds if the stock is zero, or deselects it. Selecting raises Bag.PICK so another
 * selected bag button deselects, then raises Bag.ACTION with the index and a callback that spends
 * one item. Deselecting raises Bag.ACTION with null. A separate gold path turns one item into 500
 * current gold.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnItemBag : MonoBehaviour
{
    public int index;
    public Image imgFrame;
    public Sprite normalFrame;
    public Sprite pressFrame;
    public Text txtQuantity;
    public GameObject txtDiamond;
    public int cost;

    private bool isPicked;

    private void OnEnable()
    {
        UpdateUI();
        EventManager.RegisterListener(EventID.Bag.PICK, OnTriggerClickItemBag);
    }

    private void OnDisable()
    {
        // A button disabled while selected clears its state and raises the same null Bag.ACTION as
        // a manual deselect.
        if (isPicked)
        {
            isPicked = false;
            imgFrame.sprite = normalFrame;

            EventManager.TriggerEvent(EventID.Bag.ACTION, null);
        }

        EventManager.RemoveListener(EventID.Bag.PICK, OnTriggerClickItemBag);
    }

    private void UpdateUI()
    {
        if (GameStatic.ItemBagPrefs[index].Quantity > 0)
        {
            txtDiamond.SetActive(false);
            txtQuantity.gameObject.SetActive(true);
            txtQuantity.text = GameStatic.ItemBagPrefs[index].Quantity.ToString();
        }
        else
        {
            txtDiamond.SetActive(true);
            txtQuantity.gameObject.SetActive(false);
        }
    }

    public void Tutorial34()
    {
        if (index == 0)
        {
            GameManager.Instance.tutorials.GetTutorial(34).Show(OnClickItemBagGold, transform.position, new Vector2(80, 80));
        }
    }

    #region 处理事件
    /// <summary>
    /// Fires for every Bag.PICK, including this button's own; only a selected button that did not
    /// send the event deselects, by reusing the toggle.
    /// </summary>
    public void OnTriggerClickItemBag(EventParam param)
    {
        if (param != null && (GameObject)param.data != gameObject && isPicked)
        {
            OnClickItemBag();
        }
    }

    public void OnClickItemBag()
    {
        if (!isPicked)
        {
            if (GameStatic.ItemBagPrefs[index].Quantity <= 0)
            {
                // With no stock and too few diamonds the click does nothing: the button stays
                // unselected and no event goes out.
                if (GameStatic.Diamond >= cost)
                {
                    GameStatic.Diamond -= cost;
                    ++GameStatic.ItemBagPrefs[index].Quantity;
                    UpdateUI();
                }
                else
                {
                    return;
                }
            }

            isPicked = true;
            imgFrame.sprite = pressFrame;

            EventManager.TriggerEvent(EventID.Bag.PICK, gameObject);

            var param = new Dictionary<string, object>();
            param.Add("int", index);
            // Runs whenever the receiver invokes it. The item is removed from the slot here, not
            // at selection, and the button then returns to normal.
            param.Add("action", (Action)(() =>
            {
                --GameStatic.ItemBagPrefs[index].Quantity;
                isPicked = false;
                imgFrame.sprite = normalFrame;

                UpdateUI();
            }));
            EventManager.TriggerEvent(EventID.Bag.ACTION, param);
        }
        else
        {
            isPicked = false;
            imgFrame.sprite = normalFrame;

            EventManager.TriggerEvent(EventID.Bag.ACTION, null);
        }
    }

    public void OnClickItemBagGold()
    {
        if (GameStatic.CurrentGold < GameStatic.Gold)
        {
            // While tutorial 32 is complete and 34 is not, 500 gold is granted without spending an
            // item, and uiManager.btnBag's OnClickItemBag runs instead.
            if (!GameManager.Instance.tutorials.GetTutorial(34).IsComplete &&
                GameManager.Instance.tutorials.GetTutorial(32).IsComplete)
            {
                GameStatic.CurrentGold += 500;

                GameManager.Instance.uiManager.btnBag.OnClickItemBag();
                return;
            }

            if (GameStatic.ItemBagPrefs[index].Quantity > 0)
            {
                --GameStatic.ItemBagPrefs[index].Quantity;

                GameStatic.CurrentGold += 500;
                GameStatic.TrackingGoldEarned += 500;
                ++GameStatic.TrackingDailyUsedItemMap;

                UpdateUI();
            }
            else
            {
                // With no stock, a click only buys one item for cost diamonds; converting it to
                // gold takes another click.
                if (GameStatic.Diamond >= cost)
                {
                    GameStatic.Diamond -= cost;
                    ++GameStatic.ItemBagPrefs[index].Quantity;
                    UpdateUI();
                }
            }
        }
    }
    #endregion
}

/*
 * Drives a three-tab shop dialog: enabling the object slides the panel in and resets it to the
 * first tab with refreshed sale badges, localized item descriptions and item counts. Closing
 * slides it out, fades the backdrop and deactivates the object, so the next activation runs the
 * same setup again. Item purchases spend GameStatic.Diamond, diamond purchases go through
 * InappController and a "BuyDiamond" event, and the VIP tab reads and updates GameStatic.Vip and
 * GameStatic.diamondIAPCount. Every displayed string is chosen from Application.systemLanguage,
 * with Vietnamese or English as the only two outcomes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using DG.Tweening;

/// <summary>
/// class for shop dialog
/// </summary>
public class Dialog_Shop : MonoBehaviour
{
    /// <summary>
    /// Backdrop image: its colour is reset on open and its alpha is faded up on open and down on
    /// close.
    /// </summary>
    [SerializeField]
    Image panel;
    /// <summary>
    /// Moving container for the dialog content, tweened between its scene position and end.
    /// </summary>
    [SerializeField]
    Transform root;
    /// <summary>
    /// Off-screen point for the slide; only its y is kept, because OpenDialog replaces x with the
    /// main camera's x on every open.
    /// </summary>
    [SerializeField]
    Vector2 end;
    /// <summary>
    /// Starting backdrop colour applied on each open, so each fade-in begins from this colour's
    /// alpha.
    /// </summary>
    [SerializeField]
    Color color;
    [SerializeField]
    SceneWidget sceneWidget;
    [SerializeField]
    GameObject tab1;
    [SerializeField]
    GameObject tab2;
    [SerializeField]
    GameObject tab3;
    /// <summary>
    /// Button backgrounds for the three tabs, indexed 0 to 2 to match tab1 to tab3.
    /// </summary>
    [SerializeField]
    Image[] img_btn_tabs;
    [SerializeField]
    NicerOutline[] txt_btn_title_outline;
    [SerializeField]
    Sprite ui_selected;
    [SerializeField]
    Sprite ui_unselected;

    /// <summary>
    /// Quantity labels: entry i shows ItemBagPrefs[i], and UpdateItemNum reads six of them.
    /// </summary>
    [SerializeField]
    Text[] txt_items;
    [SerializeField]
    Text[] txt_itemdes;

    [SerializeField]
    Text txt_vip_level;
    [SerializeField]
    Text txt_vip_progress;
    [SerializeField]
    Text txt_vip_condition;
    [SerializeField]
    Text txt_vip_detail;
    [SerializeField]
    Image img_vip_filled;
    [SerializeField]
    GameObject btn_upgrade_vip;

    /// <summary>
    /// Sale badges indexed like GameStatic._valuesSale; BuySuccess hides one by a 1-based index.
    /// </summary>
    public GameObject[] _saleValue;

    /// <summary>
    /// Diamond price per shop slot, indexed by the idx passed to OnClickBuyItem.
    /// </summary>
    private int[] _itemCost = new int[] {30,45,60,60,90,120};
    /// <summary>
    /// Diamonds bought by in-app purchase that are needed to leave VIP levels 0 to 4; e.g. at VIP2
    /// the target is 2500, and there is no entry for VIP5.
    /// </summary>
    private int[] _vipCost = new int[] { 400, 1000, 2500, 4000, 10000};
    /// <summary>
    /// Vietnamese descriptions in the same slot order as the English array, chosen by
    /// SetItemDescriptions.
    /// </summary>
    private string[] txtitemDesVN = new string[] {"Tăng 500 vàng trong trận chiến.",
                                                  "Tấn công kẻ địch 6 lần gây 150 sát thương trong vùng ảnh hưởng.",
                                                  "Tăng 160% sức sát thưởng trong vòng 8 giây.",
                                                  "Đóng băng kẻ địch tại một khu vực trong 4s",
                                                  "Tăng 100% tốc độ tấn công và tốc độ chạy trong 8 giây.",
                                                  "Đầu độc đối thủ khiến chúng mất 2% máu tối đa mỗi giây."};
    private string[] txtitemDesEN = new string[] {"Increase 500 gold in battlefield.",
                                                  "Attack enemies within range 6 times, cause 150 damage each attack",
                                                  "Increase 160% attack power in 8 seconds.",
                                                  "Frozen enemies within range in 4 seconds",
                                                  "Increase 100% attack speed and move speed in 8 seconds",
                                                  "Poisoning the opponent, dealing 2% health max per second."};


    /// <summary>
    /// Open dialog
    /// </summary>
    private void OpenDialog()
    {
        // Keeps the slide centred on the camera horizontally, wherever the camera has moved since
        // the last open.
        end = new Vector2(Camera.main.transform.position.x, end.y);
        root.position = new Vector2(end.x, root.position.y);
        root.gameObject.SetActive(true);
        panel.color = color;
        // From() runs the tween from end back to root's current position, so the panel slides in
        // vertically; the backdrop fades to half alpha only after the slide finishes.
        root.DOMove(end, 0.5f).From()
            .SetEase(Ease.OutBack).OnComplete(delegate ()
            {
                panel.DOFade(0.5f, 0.5f);
            });
    }
    /// <summary>
    /// Close dialog if have
    /// </summary>
    private void CloseDialog()
    {
        // Reverses the open slide; deactivation and the backdrop fade-out wait for the slide to
        // finish.
        root.DOMove(end, 0.5f)
             .SetEase(Ease.InBack).OnComplete(delegate ()
             {
                 root.gameObject.SetActive(false);
                // Parks root at the origin while it is hidden; the next open overwrites its x
                // anyway.
                root.position = Vector2.zero;
                panel.DOFade(0f, 0.5f).OnComplete(
                () =>
                {
                    // Deactivating the whole dialog only after the fade lets the next
                    // SetActive(true) fire OnEnable and rerun the open sequence.
                    this.gameObject.SetActive(false);
                });
             });
    }
     
    /// <summary>
    /// Exit button handler: plays the click sound, then starts the animated close.
    /// </summary>
    public void OnClickExit()
    {
        SoundManager.Play("ButtonClickSFX");
        CloseDialog();
    }

    /// <summary>
    /// Each activation both animates the dialog in and resets its contents, so no state from a
    /// previous visit survives except what GameStatic holds.
    /// </summary>
    void OnEnable()
    {
        OpenDialog();
        Init();
    }
    

    /// <summary>
    /// Resets the dialog to the first tab, marks that tab's button as selected and shows a sale
    /// badge for every slot whose GameStatic._valuesSale value is 0.
    /// </summary>
    private void Init()
    {
        for (int i = 0; i < 3; i++)
        {
            if(i == 0)
            {
                img_btn_tabs[i].sprite = ui_selected;
            }
            else
            {
                img_btn_tabs[i].sprite = ui_unselected;
            }
        }
        // The loop is bounded by _saleValue, so GameStatic._valuesSale must hold at least as many
        // entries.
        for (int i = 0; i < _saleValue.Length; i++)
        {
            if (GameStatic._valuesSale[i] == 0)
            {
                _saleValue[i].SetActive(true);
            }
            else
            {
                _saleValue[i].SetActive(false);
            }
        }
        tab1.SetActive(true);
        tab2.SetActive(false);
        tab3.SetActive(false);
        SetItemDescriptions();
        UpdateItemNum();
    }

    /// <summary>
    /// Copies one description per label from the language-matched array; there are six strings, so
    /// txt_itemdes must have at most six entries.
    /// </summary>
    private void SetItemDescriptions()
    {
        string[] items;
        if(Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            items = txtitemDesVN;
        }
        else
        {
            items = txtitemDesEN;
        }
        for (int i = 0; i < txt_itemdes.Length; i++)
        {
            txt_itemdes[i].text = items[i];
        }
    }

    /// <summary>
    /// Writes the bag quantity into each of the six labels; the prefix stays in English in both
    /// languages.
    /// </summary>
    private void UpdateItemNum()
    {
        for (int i = 0; i < 6; i++)
        {
            txt_items[i].text = "Quantity: " + GameStatic.ItemBagPrefs[i].Quantity;
        }
    }

    /// <summary>
    /// Fills the VIP tab. Below VIP5 it shows progress toward the next level's _vipCost entry; at
    /// VIP5 it shows a full bar and hides the upgrade button. It then rebuilds the daily-reward
    /// text for the current level.
    /// </summary>
    private void SetVipDetail()
    {
        txt_vip_level.text = GameStatic.Vip.ToString();
        if (GameStatic.Vip < 5)
        {
            txt_vip_progress.text = GameStatic.diamondIAPCount + " / " + _vipCost[GameStatic.Vip];
            // Float division gives the bar fraction; e.g. VIP1 with 250 purchased diamonds shows
            // "250 / 1000", a fill of 0.25 and a remaining cost of 750. The fill can exceed 1 once
            // the target is passed.
            img_vip_filled.fillAmount = GameStatic.diamondIAPCount / (float)_vipCost[GameStatic.Vip]; 
            int cost = _vipCost[GameStatic.Vip] - GameStatic.diamondIAPCount;
            // A cost of zero or below means the threshold is reached, so the text prompts for the
            // upgrade instead of naming a shortfall.
            if (cost > 0)
            {
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    txt_vip_condition.text = "Cần mua " + cost + " (diamond)" + " để nhận được VIP" + (GameStatic.Vip + 1);
                }
                else
                {
                    txt_vip_condition.text = "Purchase " + cost + " (diamond)" + " to upgrade VIP" + (GameStatic.Vip + 1);
                }
            }
            else
            {
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    txt_vip_condition.text = "Đã đủ điều kiện nâng cấp VIP" + (GameStatic.Vip + 1);
                }
                else
                {
                    txt_vip_condition.text = "Upgrade VIP" + (GameStatic.Vip + 1) + " to receive VIP bonus";
                }
            }
        }
        else
        {
            // VIP5 has no _vipCost entry, so the progress label is hidden and the bar is shown
            // full.
            txt_vip_progress.gameObject.SetActive(false);
            img_vip_filled.fillAmount = 1;
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                txt_vip_condition.text = "Đã đạt cấp độ VIP cao nhất";
            }
            else
            {
                txt_vip_condition.text = "You are VIP5";
            }
            btn_upgrade_vip.SetActive(false);
        }
            System.Text.StringBuilder str = new System.Text.StringBuilder();
        // Each level from 1 to 5 has its own reward list. VIP0 has none, so its detail label is
        // hidden and the empty builder clears the text.
        switch (GameStatic.Vip)
        {
            case 0:
                txt_vip_detail.gameObject.SetActive(false);
                break;
            case 1:
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    str.Append("VIP" + GameStatic.Vip + ": phần thưởng hàng ngày");
                    str.AppendLine();
                    str.Append("1. 30 kim cương  (diamond)");
                    str.AppendLine();
                    str.Append("2. 01 linh hồn tướng bất kỳ  (soul)");
                    str.AppendLine();
                    str.Append("3. 05 lọ nước kỹ năng  (potion)");
                }
                else
                {
                    str.Append("VIP" + GameStatic.Vip + ": Daily Reward");
                    str.AppendLine();
                    str.Append("1. 30 diamond  (diamond)");
                    str.AppendLine();
                    str.Append("2. 01 hero's soul  (soul)");
                    str.AppendLine();
                    str.Append("3. 05 skill potion  (potion)");
                }
                txt_vip_detail.gameObject.SetActive(true);
                break;
            case 2:
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    str.Append("VIP" + GameStatic.Vip + ": phần thưởng hàng ngày");
                    str.AppendLine();
                    str.Append("1. 50 kim cương  (diamond)");
                    str.AppendLine();
                    str.Append("2. 01 linh hồn tướng bất kỳ  (soul)");
                    str.AppendLine();
                    str.Append("3. 10 lọ nước kỹ năng  (potion)");
                }
                else
                {
                    str.Append("VIP" + GameStatic.Vip + ": Daily Reward");
                    str.AppendLine();
                    str.Append("1. 50 diamond  (diamond)");
                    str.AppendLine();
                    str.Append("2. 01 hero's soul  (soul)");
                    str.AppendLine();
                    str.Append("3. 10 skill potion  (potion)");
                }
                txt_vip_detail.gameObject.SetActive(true);
                break;
            case 3:
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    str.Append("VIP" + GameStatic.Vip + ": phần thưởng hàng ngày");
                    str.AppendLine();
                    str.Append("1. 80 kim cương  (diamond)");
                    str.AppendLine();
                    str.Append("2. 01 linh hồn tướng bất kỳ  (soul)");
                    str.AppendLine();
                    str.Append("3. 20 linh hồn lính bất kỳ  (soul)");
                    str.AppendLine();
                    str.Append("4. Mở khóa tướng Rồng Đen  (dragon)");
                }
                else
                {
                    str.Append("VIP" + GameStatic.Vip + ": Daily Reward");
                    str.AppendLine();
                    str.Append("1. 80 diamond  (diamond)");
                    str.AppendLine();
                    str.Append("2. 01 hero's soul  (soul)");
                    str.AppendLine();
                    str.Append("3. 20 soldier's souls  (soul)");
                    str.AppendLine();
                    str.Append("4. Unlock Zereg  (dragon)");
                }
                txt_vip_detail.gameObject.SetActive(true);
                break;
            case 4:
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    str.Append("VIP" + GameStatic.Vip + ": phần thưởng hàng ngày");
                    str.AppendLine();
                    str.Append("1. 150 kim cương  (diamond)");
                    str.AppendLine();
                    str.Append("2. 02 linh hồn tướng bất kỳ  (soul)");
                    str.AppendLine();
                    str.Append("3. 40 linh hồn lính bất kỳ  (soul)");
                    str.AppendLine();
                    str.Append("4. 20 nguyên tố lửa/nước/gió  (jewel_red)   (jewel_blue)   (jewel_green)");
                }
                else
                {
                    str.Append("VIP" + GameStatic.Vip + ": Daily Reward");
                    str.AppendLine();
                    str.Append("1. 150 diamond  (diamond)");
                    str.AppendLine();
                    str.Append("2. 02 hero's souls  (soul)");
                    str.AppendLine();
                    str.Append("3. 40 soldier's souls  (soul)");
                    str.AppendLine();
                    str.Append("4. 20 runes  (jewel_red)   (jewel_blue)   (jewel_green)");
                }
                txt_vip_detail.gameObject.SetActive(true);
                break;
            case 5:
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    str.Append("VIP" + GameStatic.Vip + ": phần thưởng hàng ngày");
                    str.AppendLine();
                    str.Append("1. 250 kim cương  (diamond)");
                    str.AppendLine();
                    str.Append("2. 03 linh hồn tướng bất kỳ  (soul)");
                    str.AppendLine();
                    str.Append("3. 60 linh hồn lính bất kỳ  (soul)");
                    str.AppendLine();
                    str.Append("4. 50 nguyên tố lửa/nước/gió  (jewel_red)   (jewel_blue)   (jewel_green)");
                }
                else
                {
                    str.Append("VIP" + GameStatic.Vip + ": Daily Reward");
                    str.AppendLine();
                    str.Append("1. 250 diamond  (diamond)");
                    str.AppendLine();
                    str.Append("2. 03 hero's soulds  (soul)");
                    str.AppendLine();
                    str.Append("3. 60 soldier's souls  (soul)");
                    str.AppendLine();
                    str.Append("4. 50 runes  (jewel_red)   (jewel_blue)   (jewel_green)");
                }
                txt_vip_detail.gameObject.SetActive(true);
                break;
        }
        // Assigned after the switch, so the label is also cleared when no case appended anything.
        txt_vip_detail.text = str.ToString();
    }

    /// <summary>
    /// Tab button handler: highlights the chosen button and shows only the matching tab. The VIP
    /// data is refreshed only when tab 2 opens, so it is current each time that tab is viewed. An
    /// idx outside 0 to 2 leaves every button unselected and the tabs unchanged.
    /// </summary>
    public void OnClickSelectTab (int idx)
    {
        for (int i = 0; i < 3; i++)
        {
            if (i == idx)
            {
                img_btn_tabs[i].sprite = ui_selected;
            }
            else
            {
                img_btn_tabs[i].sprite = ui_unselected;
            }
        }
        SoundManager.Play("ButtonClickSFX2");
        if (idx == 0)
        {
            tab1.SetActive(true);
            tab2.SetActive(false);
            tab3.SetActive(false);
        }
        else if (idx == 1)
        {
            tab1.SetActive(false);
            tab2.SetActive(true);
            tab3.SetActive(false);
        }
        else if (idx == 2)
        {
            tab1.SetActive(false);
            tab2.SetActive(false);
            tab3.SetActive(true);
            SetVipDetail();
        }
    }

    /// <summary>
    /// Handler for the "BuyDiamond" event: the payload's text is parsed as a 1-based slot, e.g. "3"
    /// hides _saleValue[2].
    /// </summary>
    void BuySuccess(EventParam arg0)
    {
        _saleValue[int.Parse(arg0.data.ToString()) - 1].SetActive(false);
    }

    public void OnClickBuyDiamond (int idx)
    {
        // Removing before registering keeps repeated clicks from stacking BuySuccess on the event
        // more than once, provided RemoveListener drops the earlier registration.
        EventManager.RemoveListener("BuyDiamond", BuySuccess);
        EventManager.RegisterListener("BuyDiamond", BuySuccess);
        // Each idx from 0 to 4 maps to one store product ID passed to InappController.Buy; any
        // other idx does nothing.
        switch (idx)
        {
            case 0:
                InappController.Buy("com.mirorex.fontier.diamond.150");
                SoundManager.Play("ButtonClickSFX");
                break;
            case 1:
                InappController.Buy("com.mirorex.fontier.diamond.1000");
                break;
            case 2:
                InappController.Buy("com.mirorex.fontier.diamond.2200");
                break;
            case 3:
                InappController.Buy("com.mirorex.fontier.diamond.3500");
                break;
            case 4:
                InappController.Buy("com.mirorex.fontier.diamond.4500");
                break;
        }
    }
    /// <summary>
    /// Deducts the slot price and adds one unit to the mapped bag entry, but only when enough
    /// diamonds are held; otherwise nothing changes. The labels are refreshed in both cases.
    /// </summary>
    public void OnClickBuyItem (int idx)
    {
        if (GameStatic.Diamond >= _itemCost[idx])
        {
            GameStatic.Diamond -= _itemCost[idx];
            // Slots 1 to 4 map to the same bag index, while slots 0 and 5 are swapped: shop slot 0
            // adds to ItemBagPrefs[5], and slot 5 adds to ItemBagPrefs[0].
            switch (idx)
            {
                case 0:
                    GameStatic.ItemBagPrefs[5].Quantity += 1;
                    break;
                case 1:
                    GameStatic.ItemBagPrefs[1].Quantity += 1;
                    break;
                case 2:
                    GameStatic.ItemBagPrefs[2].Quantity += 1;
                    break;
                case 3:
                    GameStatic.ItemBagPrefs[3].Quantity += 1;
                    break;
                case 4:
                    GameStatic.ItemBagPrefs[4].Quantity += 1;
                    break;
                case 5:
                    GameStatic.ItemBagPrefs[0].Quantity += 1;
                    break;

            }
        }
        UpdateItemNum();
    }

    /// <summary>
    /// With too few purchased diamonds, the upgrade button sends the player to the first tab
    /// instead. Otherwise it spends the threshold, raises the level and triggers the VIP reward.
    /// The VIP tab is redrawn in both cases.
    /// </summary>
    public void OnClickUpgradeVIP()
    {
        int cost = _vipCost[GameStatic.Vip] - GameStatic.diamondIAPCount;
        if (cost > 0)
        {
            OnClickSelectTab(0);
        }
        else
        {
            // Only the threshold is subtracted, so surplus carries over; e.g. at VIP0 with 450,
            // the cost is 400 - 450 = -50, leaving 50 toward the VIP1 target of 1000.
            GameStatic.diamondIAPCount -= _vipCost[GameStatic.Vip];
            GameStatic.Vip += 1;
            sceneWidget.VIPReward(false);
            // Records the current local time through DataManager right after the level rises.
            DataManager.Instance.SaveDayVIP(DateTime.Now);
        }
        SetVipDetail();
    }
}

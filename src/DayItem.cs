/*
 * Shows one day's slot in a daily check-in list. It toggles the slot's checked marks, highlights
 * the slot whose index matches today, and opens a reward dialog for the slot's award.
 */
using UnityEngine;
using UnityEngine.UI;

public class DayItem : MonoBehaviour
{
    [SerializeField] private int idx;
    [SerializeField] private int vip;
    [SerializeField] private Image bgItem;
    [SerializeField] private Sprite normalSprite;
    [SerializeField] private Sprite pressSprite;
    [SerializeField] private GameObject icoChecked;
    [SerializeField] private GameObject icoMask;

    [SerializeField] private GameObject objAward;
    [SerializeField] private string nameAward;
    [SerializeField] private int numAward;

    /// <summary>
    /// 0: mac dinh (khong tich)
    /// 1: da tich check
    /// </summary>
    public void SetInfo(int status = 0)
    {
        // Any status other than 0 or 1 leaves both icons as they were.
        if (status == 0)
        {
            icoChecked.SetActive(false);
            icoMask.SetActive(false);
        }
        else if (status == 1)
        {
            icoChecked.SetActive(true);
            icoMask.SetActive(true);
        }
    }

    public void SetToday(int today)
    {
        // idx and today must use the same numbering, or the highlight lands on the wrong slot.
        if (idx == today)
        {
            bgItem.sprite = pressSprite;
        }
        else
        {
            bgItem.sprite = normalSprite;
        }
    }

    public void OnAward(Transform canvasParent,int amount)
    {
        // The reward's amount comes from the caller, and the dialog receives this single-entry
        // array.
        GameStruct.CardRerward[] rewards = {
               new GameStruct.CardRerward(0,nameAward, objAward,amount)
            };

        GameObject rewardPrefab = Instantiate(Resources.Load<GameObject>("ui/Dialog_View"));
        // Passing false keeps the dialog's own local layout instead of its world position when it
        // is parented under the canvas.
        rewardPrefab.transform.SetParent(canvasParent, false);
        rewardPrefab.GetComponent<Dialog_View>().InitReward(rewards);
    }
}

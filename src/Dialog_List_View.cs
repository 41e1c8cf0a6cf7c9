/*
 * Shows a reward list dialog that pops in by scaling up from zero when it is enabled. On exit it
 * shrinks, fades its backdrop and destroys itself, so each instance is shown once. InitReward
 * groups the given cards, then for each group clones the card's object under parentGroup and hangs
 * a count label on it made from txtViewBottom.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Dialog_List_View : MonoBehaviour {

    #region public params

    #endregion

    #region private params

    [SerializeField]
    private Image panel;
    [SerializeField]
    private Transform root;
    [SerializeField]
    private Color color;
    [SerializeField]
    private GameObject txtViewBottom;
    [SerializeField]
    private Transform parent;
    [SerializeField]
    private Transform parentGroup;

    #endregion

    #region Event form UnityEngine
    #endregion

    #region private fuctions

    #region open dialog different method and close dialog
    //Open dialog
    // Su dung doTween
    void OpenDialog()
    {
        root.gameObject.SetActive(true);//active true dialogWin
        panel.color = color;

        // From() makes root grow from zero to the scale it already has, and the backdrop fades to
        // half opacity only after the pop finishes.
        root.DOScale(Vector3.zero, 0.5f).From().SetEase(Ease.OutBounce).OnComplete(() =>
        {
            panel.DOFade(0.5f,0.5f); // hiệu ứng mờ nền
        });

    }
    //Close dialog
    // Su dung doTween
    void CloseDialog()
    {
        root.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
        {
            root.gameObject.SetActive(false);
            root.position = Vector2.zero;
            panel.DOFade(0f, 0.5f).OnComplete(() =>
            {
                // Because the dialog is destroyed rather than deactivated, a new instance must be
                // created to show the list again.
                Destroy(this.gameObject);
            });
        });
    }
    #endregion

    #endregion


    #region Reuse fuctions

    private void OnEnable()
    {
        OpenDialog();
    }

    #endregion

    #region Reuse fuctions pulic

    public void OnClickExit()
    {
        CloseDialog();
    }
    
    private void CreateTextView(string _text, Transform parent)
    {
        var tempObj = Instantiate(txtViewBottom);
        tempObj.transform.SetParent(parent, false);
        // The label keeps the template's local position relative to the icon and is shifted 70
        // units down from there.
        tempObj.transform.localPosition = tempObj.transform.localPosition + new Vector3(0, -70, 0);
        tempObj.GetComponent<Text>().text = _text;
    }

    public void InitReward(GameStruct.CardRerward[] _cards)
    {
        // Counts how many times each card appears, and cards the dictionary treats as equal share
        // one entry.
        Dictionary<GameStruct.CardRerward, int> checkReward = new Dictionary<GameStruct.CardRerward, int>();
        foreach (var card in _cards)
        {
            if (!checkReward.ContainsKey(card))
            {
                checkReward.Add(card, 1);
            }
            else
            {
                // Remove and re-add replaces the stored count with count + 1.
                int count = 0;
                checkReward.TryGetValue(card, out count);
                checkReward.Remove(card);

                checkReward.Add(card, count + 1);
            }
        }

        foreach (var check in checkReward)
        {
            if(check.Key.gameObject != null)
            {
                // The shown amount is the card's num times its repeat count, so a card with num 5
                // that appears twice gives "x10".
                string _text = "x" + check.Key.num * check.Value;
                var cardIcon = Instantiate(check.Key.gameObject);
                cardIcon.transform.SetParent(parentGroup, false);
                cardIcon.transform.localPosition = cardIcon.transform.localPosition + new Vector3(0, 0.25f, 0);
                cardIcon.SetActive(true);
                CreateTextView(_text, cardIcon.transform);
            }
        }
    }

    #endregion
}

/*
 * Shows a reward panel that scales in from zero, lists reward objects with a text summary, and
 * destroys itself after closing. After opening it offers tutorial steps 14 and 25 on its close
 * button; after closing it asks SceneWidget for steps 15 and 26, which chains the chest tutorials.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Text;

public class Dialog_View : MonoBehaviour
{
    #region Inspector
    [SerializeField] private Image panel;
    [SerializeField] private Transform root;
    [SerializeField] private Color color;
    [SerializeField] private Transform tfCloseButton;
    [SerializeField] private GameObject txtViewBottom;
    [SerializeField] private Transform parent;
    [SerializeField] private Transform parentGroup;
    #endregion
    #region Dialog
    private void OpenDialog()
    {
        root.gameObject.SetActive(true);
        panel.color = color;
        // These tweens use scaled time, unlike the slide dialogs, so they stall while
        // Time.timeScale is 0.
        root.DOScale(Vector3.zero, .5f).From().SetEase(Ease.OutBounce).OnComplete(() =>
        {
            panel.DOFade(.5f, .5f);
            if (!SceneWidget.Instance.tutorials.GetTutorial(14).IsComplete)
            {
                SceneWidget.Instance.tutorials.GetTutorial(14).Show(OnClickExit, tfCloseButton.position, new Vector2(280, 100));
            }
            // The two checks are independent, so if steps 14 and 25 are both incomplete, both are
            // shown.
            if (!SceneWidget.Instance.tutorials.GetTutorial(25).IsComplete)
            {
                SceneWidget.Instance.tutorials.GetTutorial(25).Show(OnClickExit, tfCloseButton.position, new Vector2(280, 100));
            }
        });
    }

    private void CloseDialog()
    {
        root.DOScale(Vector3.zero, .5f).SetEase(Ease.InBack).OnComplete(() =>
        {
            root.gameObject.SetActive(false);
            root.position = Vector2.zero;
            panel.DOFade(0, .5f).OnComplete(() =>
            {
                Destroy(this.gameObject);
            });
            SceneWidget.Instance.ShowTutorial15();
            SceneWidget.Instance.ShowTutorial26();
        });
    }
    #endregion
    #region Core
    private void OnEnable()
    {
        OpenDialog();
    }

    public void OnClickExit()
    {
        CloseDialog();
    }

    /// <summary>
    /// Each call adds another text line as a child of parent, keeping its local layout.
    /// </summary>
    private void CreateTextView(string _text)
    {
        GameObject _obj = Instantiate(txtViewBottom);
        _obj.transform.SetParent(parent, false);
        _obj.GetComponent<Text>().text = _text;
    }
    #endregion

    /// <summary>
    /// The rank reward of PVP: the diamonds and PVP coins, one line each.
    /// </summary>
    public void SettingPVPView(int diamond, int pvpCoin)
    {
        CreateTextView("Diamond x" + diamond);
        CreateTextView("PVP Coin x" + pvpCoin);
    }

    /// <summary>
    /// Copies the card's object into parentGroup, lifts it 0.25 in local y, and adds one line of
    /// name and amount.
    /// </summary>
    public void InitReward(GameStruct.CardRerward _card)
    {
        var _obj = UnityEngine.Object.Instantiate(_card.gameObject);
        _obj.transform.SetParent(parentGroup, false);
        _obj.transform.localPosition += new Vector3(0, .25f, 0);
        _obj.SetActive(true);
        CreateTextView(_card.name + " x" + _card.num);
    }

    /// <summary>
    /// Cards equal as dictionary keys are merged, and the amount shown is num times the count; the
    /// same card with num 3 twice yields x6. Cards without a gameObject are left out of both icons
    /// and text; the rest share one line, separated by '. '.
    /// </summary>
    public void InitReward(GameStruct.CardRerward[] _cards)
    {
        Dictionary<GameStruct.CardRerward, int> checkReward = new Dictionary<GameStruct.CardRerward, int>();
        foreach (var _card in _cards)
        {
            if (!checkReward.ContainsKey(_card))
            {
                checkReward.Add(_card, 1);
            }
            else
            {
                // Remove then Add replaces the stored count with count + 1.
                int count = 0;
                checkReward.TryGetValue(_card, out count);
                checkReward.Remove(_card);
                checkReward.Add(_card, count + 1);
            }
        }

        StringBuilder text = new StringBuilder();
        foreach (var _card in checkReward)
        {
            if (_card.Key.gameObject != null)
            {
                text.Append(_card.Key.name + " x" + _card.Key.num * _card.Value + ". ");
                var _obj = UnityEngine.Object.Instantiate(_card.Key.gameObject);
                _obj.transform.SetParent(parentGroup, false);
                _obj.transform.localPosition += new Vector3(0, .25f, 0);
                _obj.SetActive(true);
            }
        }
        CreateTextView(text.ToString());
    }
}

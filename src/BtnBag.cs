/*
 * Toggles an item-bag panel: a click opens the list by growing it from zero height and showing its
 * items, or closes it by shrinking it and hiding them. The isWaiting flag ignores clicks for 0.25
 * s, the length of each size tween, so an open and a close never overlap. Opening also shows the
 * tutorial 34 prompt 0.3 s later.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class BtnBag : MonoBehaviour
{
    public GameObject tipObject;

    public GameObject listObject;

    public RectTransform[] listItems;

    public RectTransform rectBagList;

    private bool hasActive;

    private bool isWaiting;

    private static Action adr;

	public void Tutorial33()
	{
        // OnClickItemBag is passed as the tutorial's action, so finishing this step opens the bag
        // just as a real click would.
        GameManager.Instance.tutorials.GetTutorial(33).Show(new Action(OnClickItemBag), transform.position, new Vector2(80, 80));
	}

	public void OnClickItemBag()
	{
        if(isWaiting)
        {
            return;
        }
        if(!hasActive)
        {
            isWaiting = true;
            hasActive = true;
            Open();
            StartCoroutine(CoroutineUtils.WaitSeconds(0.3f, () =>
            {
                GameManager.Instance.uiManager.ShowTutorial34();
            }));
        }
        else
        {
            isWaiting = true;
            hasActive = false;
            Close();
        }
        StartCoroutine(CoroutineUtils.WaitSeconds(0.25f, () =>
        {
            isWaiting = false;
        }));
    }

    private void Open()
    {
        tipObject.SetActive(false);
        listObject.SetActive(true);
        // From() starts the tween at height 0 and ends it at the current height, which Close
        // resets to 540 after each close.
        rectBagList.DOSizeDelta(new Vector2(rectBagList.sizeDelta.x, 0), 0.25f).From();
        for (int i = 0; i < listItems.Length; ++i)
        {
            // Each item waits the same 0.15 s, so all of them appear together partway through the
            // 0.25 s grow.
            StartCoroutine(IEActive(i));
        }
    }

    private void Close()
    {
        tipObject.SetActive(true);
        rectBagList.DOSizeDelta(new Vector2(rectBagList.sizeDelta.x, 0), 0.25f).OnComplete(() =>
        {
            listObject.SetActive(false);
            // Resetting the height here gives the next Open's From tween a non-zero end size.
            rectBagList.sizeDelta = new Vector2(rectBagList.sizeDelta.x, 540);
        });
        for (int i = listItems.Length - 1; i >= 0; --i)
        {
            listItems[i].gameObject.SetActive(false);
        }
    }

    private IEnumerator IEActive(int i)
    {
        yield return new WaitForSeconds(0.15f);
        listItems[i].gameObject.SetActive(true);
    }
}

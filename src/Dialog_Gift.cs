/*
 * Slides a gift dialog in when the object is enabled and out again on close. On open, root slides
 * from end into place, and the backdrop then fades to half alpha. Closing reverses the slide,
 * fades the backdrop out and finally deactivates the object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Dialog_Gift : MonoBehaviour
{
    [SerializeField]
    private Image panel;
    [SerializeField]
    private Transform root;
    [SerializeField]
    private Vector2 end;
    [SerializeField]
    private Color color;

    void OpenDialog()
    {
        end = new Vector2(Camera.main.transform.position.x, end.y);
        root.position = new Vector2(end.x, root.position.y);
        root.gameObject.SetActive(true);
        panel.color = color;
        root.DOMove(end, 0.5f).From().SetEase(Ease.OutCubic).SetUpdate(true).OnComplete(() =>
        {
            panel.DOFade(0.5f, 0.5f).SetUpdate(true);
        });
    }

    void CloseDialog()
    {
        root.DOMove(end, 0.5f).SetEase(Ease.InCubic).SetUpdate(true).OnComplete(() =>
        {
            root.gameObject.SetActive(false);
            root.position = Vector2.zero;
            panel.DOFade(0f, 0.5f).SetUpdate(true).OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
        });
    }

    private void OnEnable()
    {
        OpenDialog();
    }

    public void OnClickClose()
    {
        SoundManager.Play("ButtonClickSFX");
        CloseDialog();
    }

    public void OnClickWatch()
    {
        SoundManager.Play("ButtonClickSFX");
        // The ad is requested and the dialog closes at once; nothing here waits for the ad or
        // checks its result.
        AdsController.ShowAds();
        CloseDialog();
    }
}

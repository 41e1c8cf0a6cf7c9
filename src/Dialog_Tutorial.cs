/*
 * Shows a tutorial panel that slides in along y and pauses the game by setting Time.timeScale to 0
 * once it arrives; closing slides it out and sets timeScale back to 1. The slide tweens run on
 * unscaled time, so they play while the game is paused.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Dialog_Tutorial : MonoBehaviour
{
    #region Inspector
    [SerializeField] private Transform canvas;
    [SerializeField] private Image panel;
    [SerializeField] private Transform root;
    [SerializeField] private Vector2 end;
    [SerializeField] private Color color;
    #endregion
    #region Dialog
    private void OpenDialog()
    {
        end = new Vector2(Camera.main.transform.position.x, end.y);
        root.position = new Vector2(end.x, root.position.y);
        root.gameObject.SetActive(true);
        panel.color = color;
        root.DOMove(end, .5f).From().SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            panel.DOFade(.5f, .5f).SetUpdate(true);
            Time.timeScale = 0;
        });
    }

    private void CloseDialog()
    {
        root.DOMove(end, .5f).SetEase(Ease.InBack).SetUpdate(true).OnComplete(() =>
        {
            root.gameObject.SetActive(false);
            root.position = Vector2.zero;
            // This fade uses scaled time; it still runs because timeScale returns to 1 in the same
            // callback.
            panel.DOFade(0, .5f).OnComplete(() =>
            {
                this.gameObject.SetActive(false);
            });
            Time.timeScale = 1;
        });
    }
    #endregion
    #region Core
    private void OnEnable()
    {
        OpenDialog();
    }

    public void OnClickClose()
    {
        CloseDialog();
    }
    #endregion
}

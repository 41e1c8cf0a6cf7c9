/* Dialog quảng cáo lina
 * hiển thị dialog quảng cáo lina 
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Dialog_Lina : MonoBehaviour
{
    #region public params
    #endregion

    #region private params
    [SerializeField] private Image panel;
    [SerializeField] private Transform root;
    [SerializeField] private Vector2 end = new Vector2(0f, 0f);//Xac dinh diem cuoi
    [SerializeField] private Color color;

    public SceneWidget _sceneWidget;
    #endregion

    #region Event form UnityEngine

    #endregion

    #region private fuctions

    #region open dialog different method and close dialog

    //Open dialog
    // Su dung doTween
    void OpenDialog()
    {
        // Only the x follows the camera; the y keeps its serialized value, so the dialog slides in
        // horizontally.
        end = new Vector2(Camera.main.transform.position.x, end.y);
        root.position = new Vector2(end.x, root.position.y);
        root.gameObject.SetActive(true);//active true dialogWin
        panel.color = color;

        // From() animates from end back to the position set above.
        root.DOMove(end, 0.5f).From().SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            panel.DOFade(0.5f, 0.5f).SetUpdate(true); // hiệu ứng mờ nền
        });
    }

    // Close dialog
    // Su dung doTween
    void CloseDialog()
    {
        // SetUpdate(true) lets the close tween and its fade run even while the game is paused.
        root.DOMove(end, 0.5f).SetEase(Ease.InBack).SetUpdate(true).OnComplete(() =>
        {
            root.gameObject.SetActive(false);
            root.position = Vector2.zero;
            panel.DOFade(0f, 0.5f).SetUpdate(true).OnComplete(() =>
            {
                this.gameObject.SetActive(false);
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

    private void CloseDialogLina(EventParam arg0)
    {
        CloseDialog();
        // Slot 1 of _packageSale marks this offer as bought before the sale button is refreshed.
        GameStatic._packageSale[1] = 1;
        _sceneWidget.TrackBtnSale();
    }

    #endregion

    #region Reuse fuctions pulic

    public void OnClickClose()
    {
        SoundManager.Play("ButtonClickSFX");
        CloseDialog();
    }

    public void OnClickBuy()
    {
        // Remove before register so repeated taps never stack CloseDialogLina listeners.
        EventManager.RemoveListener("BuyLina", CloseDialogLina);
        SoundManager.Play("ButtonClickSFX");
        EventManager.RegisterListener("BuyLina", CloseDialogLina);
        InappController.Buy("com.mirorex.fontier.pavia");
    }
    #endregion
}

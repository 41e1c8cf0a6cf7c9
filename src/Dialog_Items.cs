/* Dialog Items
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Dialog_Items : MonoBehaviour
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
        // horizontally toward the view centre.
        end = new Vector2(Camera.main.transform.position.x, end.y);
        root.position = new Vector2(end.x, root.position.y);
        root.gameObject.SetActive(true);//active true dialogWin
        panel.color = color;
        // From() runs the tween from end to the root's current position, so the dialog ends where
        // OpenDialog placed it.
        root.DOMove(end, 0.5f).From().SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            panel.DOFade(0.5f, 0.5f).SetUpdate(true); // hiệu ứng mờ nền
        });
    }

    // Close dialog
    // Su dung doTween
    void CloseDialog()
    {
        // Moves back to end, the point the open tween started from; SetUpdate(true) keeps it
        // running when Time.timeScale is 0.
        root.DOMove(end, 0.5f).SetEase(Ease.InBack).SetUpdate(true).OnComplete(() =>
        {
            root.gameObject.SetActive(false);
            // Reset so the next OpenDialog starts from a known position before it overrides
            // x.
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

    private void BuySuccess(EventParam arg0)
    {
        // Slot 0 of _packageSale marks this package as bought before the sale button is refreshed.
        GameStatic._packageSale[0] = 1;
        _sceneWidget.TrackBtnSale();
        CloseDialog();
    }

    #endregion

    #region Reuse fuctions pulic

    public void OnClickClose()
    {
        SoundManager.Play("ButtonClickSFX");
        CloseDialog();
        DataManager.Instance.SaveGame();
    }

    public void OnClickBuy()
    {
        // Remove before register so repeated taps leave only one BuySuccess listener.
        EventManager.RemoveListener("BuyProp", BuySuccess);
        SoundManager.Play("ButtonClickSFX");
        EventManager.RegisterListener("BuyProp", BuySuccess);
        InappController.Buy("com.mirorex.fontier.prop.package");
    }
    #endregion
}

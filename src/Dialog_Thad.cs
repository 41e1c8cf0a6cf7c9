/*
 * Slides a sale dialog in whenever it is enabled and out when closed, with a panel fade chained
 * after each move; every tween ignores timeScale. Buying registers a "BuyThad" listener that
 * closes the dialog, sets a sale flag and refreshes the sale button.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;


#pragma warning disable 0649
public class Dialog_Thad : MonoBehaviour
{
    [SerializeField]
    private Image panel;
    [SerializeField]
    private Transform root;
    [SerializeField]
    private Vector2 end;
    [SerializeField]
    private Color color;
    public SceneWidget _sceneWidget;

    void OpenDialog()
    {
        // Keeps the serialized y but centers x on the main camera.
        end = new Vector2(Camera.main.transform.position.x, end.y);

        root.position = new Vector2(end.x, root.position.y);
        root.gameObject.SetActive(true);
        panel.color = color;
        // From() starts root at end and tweens it back to its current position, so it slides along
        // y only.
        root.DOMove(end, 0.5f)
            .From()
            .SetEase(Ease.OutBack)
            .SetUpdate(true)
            .OnComplete(() =>
            {
                panel.DOFade(0.5f, 0.5f)
                .SetUpdate(true);
            });
    }
    void CloseDialog()
    {
        // SetUpdate(true) lets the close animation and its fade run even when timeScale is zero.
        root.DOMove(end, 0.5f)
            .SetEase(Ease.InBack)
            .SetUpdate(true)
            .OnComplete(() =>
            {
                root.gameObject.SetActive(false);

                // Sets y to zero, which the next OpenDialog keeps as the slide target.
                root.position = Vector2.zero;
                panel.DOFade(0, 0.5f)
                .SetUpdate(true)
                .OnComplete(() =>
                {
                    this.gameObject.SetActive(false);
                });
            });
    }
    void OnEnable()
    {
        OpenDialog();
    }
    void CloseDialogThad(EventParam arg0)
    {
        CloseDialog();
        GameStatic._packageSale[2] = 1;
        _sceneWidget.TrackBtnSale();
    }

    public void OnClickClose()
    {
        SoundManager.Play("ButtonClickSFX");
        CloseDialog();
    }


    public void OnClickBuy()
    {

        // Removing first stops repeated buy clicks from stacking duplicate listeners.
        EventManager.RemoveListener("BuyThad", CloseDialogThad);
        SoundManager.Play("ButtonClickSFX");
        EventManager.RegisterListener("BuyThad", CloseDialogThad);
        InappController.Buy("com.mirorex.fontier.thad");//Thad
    }
}

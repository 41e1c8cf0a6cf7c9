/*
 * Slides a VIP card in whenever it is enabled, shows the remaining VIP days, and shows the buy
 * button only when no days remain. A buy click subscribes to the "BuyVIP" event before it starts
 * the purchase. When that event fires, the card grants the first VIP reward, saves the purchase
 * day to PlayerPrefs and closes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class Dialog_VipCard : MonoBehaviour
{
    [SerializeField]private Image panel;
    [SerializeField]private Transform root;
    [SerializeField]private Vector2 end;
    [SerializeField]private Color color;
    [SerializeField]private Text vipExpire;
    [SerializeField]private GameObject _btnBuy;
    public SceneWidget _sceneWidget;


    private void OpenDialog ()
    {
        // Root is centred on the camera, and From() starts it at end and slides it to its current
        // y.
        this.end = new Vector2 (Camera.main.transform.position.x, this.end.y);
        this.root.position = new Vector2 (this.end.x, this.root.position.y);

        this.root.gameObject.SetActive (true);


        this.panel.color = this.color;

        this.root.DOMove (this.end, 0.5f).From ().SetEase (Ease.OutBack).SetUpdate (true).OnComplete (delegate () {

            this.panel.DOFade (0.5f, 0.5f).SetUpdate (true);

        });
    
        vipExpire.text="Your VIP expires in: <color=green>"+ GameStatic.vipExpire +" days</color>.";
        // Zero or fewer days counts as no VIP.
        if(GameStatic.vipExpire>0)
        {
            _btnBuy.SetActive(false);
        }
        else
        {
            _btnBuy.SetActive(true);
        }
    }
    private void CloseDialog ()
    {
        // SetUpdate(true) lets the close animation and its fade run even while the game's time
        // scale is zero.
        this.root.DOMove (this.end, 0.5f).SetEase (Ease.InBack).SetUpdate (true).OnComplete (delegate () {

            this.root.gameObject.SetActive (false);

            // The next OpenDialog keeps this zero y as the spot the card slides into.
            this.root.position = Vector2.zero;
            this.panel.DOFade (0.0f, 0.5f).SetUpdate (true).OnComplete (delegate () {

                // The dialog deactivates only after the fade, so enabling it again later runs
                // OnEnable and reopens it.
                this.gameObject.SetActive (false);

            });

        });
    }
    private void OnEnable ()
    {
        this.OpenDialog ();

    }
    public void OnClickClose ()
    {
        SoundManager.Play("ButtonClickSFX");
        this.CloseDialog ();
    }

    private void CloseDialogVIP(EventParam arg0)
    {
        _sceneWidget.ReceiveFirstVip();
        _btnBuy.SetActive(false);
        PlayerPrefs.SetString("DayVipPurchase",GameStatic.DayVipPurchase.ToLongDateString());
        this.CloseDialog();
    
    }
    public void OnClickBuy()
    {
        // Removing the listener first stops repeated buy clicks from stacking duplicate
        // CloseDialogVIP listeners.
        EventManager.RemoveListener("BuyVIP", CloseDialogVIP);
        SoundManager.Play("ButtonClickSFX");
        EventManager.RegisterListener("BuyVIP", CloseDialogVIP);
        InappController.Buy("com.mirorex.fontier.vip.card");

    }


}

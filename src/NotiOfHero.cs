/*
 * Keeps a hero badge in step with the hero dialog: the badge is set from the dialog's
 * OnNotification answer at Start and again whenever a diamond change or hero notification event
 * arrives.
 */
using UnityEngine;

public class NotiOfHero : MonoBehaviour
{
    /*------------------------------------------------------------------*/
    #region FIELDS

    [SerializeField] private Dialog_Heroes dialogHero;
    [SerializeField] private GameObject notiObject;

    #endregion

    /*------------------------------------------------------------------*/
    #region CONCRETE METHODS - MONOBEHAVIOUR.
    #endregion

    /*------------------------------------------------------------------*/
    #region CONCRETE METHODS - PUBLIC METHODS



    /*------------------------------------------------------------------*/
    #endregion

    /*------------------------------------------------------------------*/
    #region CONCRETE METHODS - PRIVATE METHODS

    /*------------------------------------------------------------------*/
    #endregion

    /*------------------------------------------------------------------*/
    #region CONCRETE METHODS - EVENT
    private void OnEnable()
    {
        // Listeners exist only while the object is enabled, and enabling does not re-check, so
        // changes made while it was disabled show only after the next event.
        EventManager.RegisterListener(EventID.Currency.diamond, UpdateDiamond);
        EventManager.RegisterListener(EventID.Notification.Hero, OnHeroNotification);
    }

    private void OnDisable()
    {
        EventManager.RemoveListener(EventID.Currency.diamond, UpdateDiamond);
        EventManager.RemoveListener(EventID.Notification.Hero, OnHeroNotification);
    }

    private void UpdateDiamond(EventParam param)
    {
        DetectNotification();
    }
    private void OnHeroNotification(EventParam arg0)
    {
        DetectNotification();
    }
    #endregion

    private void Start()
    {
        DetectNotification();
    }

    /// <summary>
    /// Both branches write the badge, so it always mirrors the latest answer rather than staying on
    /// once shown.
    /// </summary>
    private void DetectNotification()
    {
        if (dialogHero.OnNotification())
        {
            notiObject.SetActive(true);
        }
        else
        {
            notiObject.SetActive(false);
        }
    }
}

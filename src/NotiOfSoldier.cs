/*
 * Mirrors the soldier dialog's OnNotification answer onto a badge object, checking once at Start
 * and again on every diamond change or soldier notification event while the component is enabled.
 */
using UnityEngine;
public class NotiOfSoldier : MonoBehaviour
{
    /*------------------------------------------------------------------*/
    #region FIELDS

    [SerializeField] private Dialog_Soldiers dialogSoldier;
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
        EventManager.RegisterListener(EventID.Currency.diamond, UpdateDiamond);
        EventManager.RegisterListener(EventID.Notification.Soldier, OnSoldierNotification);
    }

    /// <summary>
    /// Removing both listeners here pairs each registration made in OnEnable, so a disabled badge
    /// does not react to events.
    /// </summary>
    private void OnDisable()
    {
        EventManager.RemoveListener(EventID.Currency.diamond, UpdateDiamond);
        EventManager.RemoveListener(EventID.Notification.Soldier, OnSoldierNotification);
    }

    /// <summary>
    /// The event payload is ignored; any diamond change only triggers a recheck.
    /// </summary>
    private void UpdateDiamond(EventParam param)
    {
        DetectNotification();
    }
    private void OnSoldierNotification(EventParam arg0)
    {
        DetectNotification();
    }
    #endregion

    private void Start()
    {
        DetectNotification();
    }

    /// <summary>
    /// No null check guards dialogSoldier here, so the reference must be assigned in the inspector.
    /// </summary>
    private void DetectNotification()
    {
        if (dialogSoldier.OnNotification())
        {
            notiObject.SetActive(true);
        }
        else
        {
            notiObject.SetActive(false);
        }
    }
}

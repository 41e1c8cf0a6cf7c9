/*
 * Shows a skill badge while the skill dialog reports either a skill or a seed notification,
 * checking at Start and on each skill notification event while the component is enabled.
 */
using UnityEngine;

public class NotiOfSkill : MonoBehaviour {
    /*------------------------------------------------------------------*/
    #region FIELDS
    [SerializeField] private Dialog_Skill dialogSkill;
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
        // Only the skill notification event triggers a recheck after Start; currency changes are
        // not listened for here.
        EventManager.RegisterListener(EventID.Notification.Skill, OnSkillNotification);
    }

    private void OnDisable()
    {
        EventManager.RemoveListener(EventID.Notification.Skill, OnSkillNotification);
    }
    private void OnSkillNotification(EventParam arg0)
    {
        DetectNotification();
    }
    #endregion
    private void Start()
    {
        DetectNotification();
    }

    private void DetectNotification()
    {
        // With no dialog assigned, the check is skipped and the badge keeps whatever state it had.
        if (dialogSkill != null)
        {
            // The || short-circuits, so OnNotificationSeed is queried only when
            // OnNotificationSkill returns false.
            if (dialogSkill.OnNotificationSkill()|| dialogSkill.OnNotificationSeed())
            {
                notiObject.SetActive(true);
            }
            else
            {
                notiObject.SetActive(false);
            }
        }

    }
}

/*
 * Fills a mission row's value and description labels from a mission record.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionItem : MonoBehaviour
{
    /*------------------------------------------------------------------*/
    #region CONCRETE METHODS - MONOBEHAVIOUR

    #endregion

    /*------------------------------------------------------------------*/
    #region CONCRETE METHODS - METHODS
   
    /*------------------------------------------------------------------*/
    #endregion

    /*------------------------------------------------------------------*/
    #region CONCRETE METHODS - PUBLIC METHODS
    /*------------------------------------------------------------------*/
    #endregion

    /*------------------------------------------------------------------*/
    #region CONCRETE METHODS - EVENT
    /*------------------------------------------------------------------*/
    #endregion

    /*------------------------------------------------------------------*/
    #region CONCRETE METHODS - COROUTINE
    /*------------------------------------------------------------------*/
    #endregion

    /*------------------------------------------------------------------*/
    #region FIELDS
    [SerializeField] private Text txt_value;
	[SerializeField] private Text txt_desc;

    /// <summary>
    /// Each field is copied only when it differs from string.Empty, so an empty field leaves the
    /// label's current text, whether it came from the prefab or from an earlier Init call; a null
    /// field is not equal to string.Empty and is still assigned.
    /// </summary>
    public void Init(GameStruct.MissionMap mission)
    {
		if(mission.value != string.Empty){
			txt_value.text = mission.value;
		}

		// The two checks are independent, so a record may update just one label.
		if(mission.desc != string.Empty){
			txt_desc.text = mission.desc;
		}
       
    }

    /*------------------------------------------------------------------*/
    #endregion
}

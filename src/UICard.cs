/*
 * Plays the card's opening animation by firing the animator's "open" trigger when OnClickOpen is
 * called, logging each click.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICard : MonoBehaviour
{
	/*------------------------------------------------------------------*/

	#region Public Methods
	public void OnClickOpen()
    {
        Debug.Log("onclick");
        animator.SetTrigger("open");
	}
	#endregion Public Methods

	#region Conconst Methods - Seiralize field
	[SerializeField] private Animator animator;
    #endregion Seiralize field
}

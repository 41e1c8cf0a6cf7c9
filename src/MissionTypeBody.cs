/*
 * Drives one mission row: body text, a progress fill, and a completion icon that starts hidden and
 * later shows a success or failure sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionTypeBody : MonoBehaviour 
{
	[SerializeField]
	private Image iconComplete;
	[SerializeField]
	private Text txtBody;
	[SerializeField]
	private Image imgProgress;

	[SerializeField]
	private Sprite completedSprite;
	[SerializeField]
	private Sprite failedSprite;

	private void Start()
	{
		UnActiveComplete ();
	}

	public void SetStringToText(string body)
	{
		if(this.txtBody!=null)
		{
			this.txtBody.text=body;
		}
	}

	public void UpdateProgress(float value)
	{
		if(this.imgProgress!=null)
		{
			this.imgProgress.fillAmount=value;
		}
	}

	public void ActiveComplete(bool result)
	{
		// Only the first call while the icon is hidden picks the sprite; later calls leave the
		// shown result unchanged.
		if (iconComplete.gameObject.activeSelf == false) 
		{
			iconComplete.gameObject.SetActive (true);
			if (result) 
			{
				iconComplete.sprite = completedSprite;
			} 
			else 
			{
				iconComplete.sprite = failedSprite;
			}
			// Resizes the icon to the chosen sprite.
			iconComplete.SetNativeSize ();
		}
	}

	public void UnActiveComplete()
	{
		iconComplete.gameObject.SetActive (false);

	}
}

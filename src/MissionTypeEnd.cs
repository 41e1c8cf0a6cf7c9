/*
 * Fills a mission's closing panel with short and long text and sets a result icon to the success
 * or failure sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionTypeEnd : MonoBehaviour 
{
	[SerializeField]
	private Text shortText;
	[SerializeField]
	private Text longText;
	[SerializeField]
	private Image iconComplete;

	[SerializeField]
	private Sprite completedSprite;
	[SerializeField]
	private Sprite failedSprite;

	public void SetStringToText(string shortText,string longText)
	{
		if(this.shortText!=null)
		{
			this.shortText.text=shortText;
		}
		if(this.longText!=null)
		{
			this.longText.text=longText;
		}
	}

	public void SetResult(bool isCompleted)
	{
		if (isCompleted) 
		{
			iconComplete.sprite = completedSprite;
		} 
		else 
{
			iconComplete.sprite = failedSprite; 
		}
		// Matches the icon's size to whichever sprite was just assigned.
		iconComplete.SetNativeSize ();
	}
}

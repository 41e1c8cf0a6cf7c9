/*
 * Writes a short and a long string into two optional text labels, skipping any label left
 * unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionTypeBegin : MonoBehaviour
{
	[SerializeField]
	private Text shortText;
	[SerializeField]
	private Text longText;
	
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
}

/*
 * Writes short and long strings into two labels; both must be assigned, as neither is
 * null-checked.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionTypeItem : MonoBehaviour 
{
	[SerializeField]
	private Text shortText;
	[SerializeField]
	private Text longText;

	public void SetStringToText(string shortText,string longText)
	{
		this.shortText.text=shortText;
		this.longText.text=longText;
	}
}

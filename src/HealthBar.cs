/*
 * Shows a fill bar of current over total, revealing its canvas and hiding it again half a second
 * later.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour {
	public GameObject canvasHealth;
	public Image imgFill;
	
	public void Active()
	{
		this.canvasHealth.SetActive(true);
	}
	
	public void DeActive()
	{
		this.canvasHealth.SetActive(false);
	}
	
	public void SetHealthBar(float current, float total)
	{
		this.imgFill.fillAmount = current / total;

		// Only a hidden bar restarts the hide timer.
		if (this.canvasHealth.activeSelf == false) 
		{
			this.Active();
			
			this.CancelInvoke("DeActive");
			
			this.Invoke("DeActive", 0.5f);
		}
	}
}

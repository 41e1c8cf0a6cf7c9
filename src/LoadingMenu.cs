/*
 * On start, caps the frame rate at 60, sets the localization language from the system language
 * name and starts loading the "menu" scene.
 */
using UnityEngine;

public class LoadingMenu : MonoBehaviour
{
	public GameObject SceneTranstion;

	private void Start()
	{
		Application.targetFrameRate = 60;
			
		I2.Loc.LocalizationManager.CurrentLanguage = Application.systemLanguage.ToString();
		SceneTranstion.GetComponent<Dialog_Loading>().DoLoadIn("menu");
	}
}

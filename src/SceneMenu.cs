/*
 * Sets up the main menu: frame rate, sound state and its muted icons, first-run timestamps and
 * menu music. It chooses whether to show the login dialog or button from the stored "login" mode
 * and SocialLoginController's static user ID. The buttons toggle music and sound volume and start
 * loading the "map" scene behind a loading prefab.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Firebase;
using Firebase.Analytics;
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneMenu : MonoBehaviour
{
    [SerializeField]
    private GameObject musicX;

    [SerializeField]
    private GameObject soundX;

    public GameObject _loginDialog;
    public GameObject _loginButton;

    private void Start()
    {
        Application.targetFrameRate = 60;
        SoundManager.Init();

        // The X icon is active when the channel is muted.
        if (SoundManager.IsMusic == false)
        {
            musicX.SetActive(true);
        }
        else
        {
            musicX.SetActive(false);
        }

        if (SoundManager.IsSound == false)
        {
            soundX.SetActive(true);
        }
        else
        {
            soundX.SetActive(false);
        }


        // Each timestamp is written only if its key is missing, so existing values are never
        // overwritten. The value is UTC in the sortable "s" pattern with the invariant culture, so
        // the stored text does not depend on the device culture.
        if (!PlayerPrefs.HasKey("_lastDateTime1"))
        {
            PlayerPrefs.SetString("_lastDateTime1", DateTime.UtcNow.ToString("s", CultureInfo.InvariantCulture));
        }
        if (!PlayerPrefs.HasKey("_lastDateTime2"))
        {
            PlayerPrefs.SetString("_lastDateTime2", DateTime.UtcNow.ToString("s", CultureInfo.InvariantCulture));
        }
        SoundManager.PlayMusic("menu");

        // CHeck ID login if it does not exist, show login dialog


        if (PlayerPrefs.GetInt("login", 0) == 0 || SocialLoginController._userID == "Default" || SocialLoginController._userID == string.Empty)
        {
            _loginDialog.SetActive(true);
			_loginButton.SetActive(true);
        }
		else if(PlayerPrefs.GetInt("login", 0) == 3)
		{
			_loginButton.SetActive(true);
			_loginDialog.SetActive(false);
		}
        else
        {
            _loginButton.SetActive(false);
            _loginDialog.SetActive(false);
        }
    }

    public void OnClickMusic()
    {
        SoundManager.Play("ButtonClickSFX2");

        // The new volume is set from the current IsMusic value (1 to unmute, 0 to mute), and the
        // click sound plays before the change.
        if (SoundManager.IsMusic == false)
        {
            SoundManager.SetPlayerPrefsMusicVolume(1);
            musicX.SetActive(false);
        }
        else
        {
            SoundManager.SetPlayerPrefsMusicVolume(0);
            musicX.SetActive(true);
        }
    }

    public void ShowLoginDialog()
    {
        _loginDialog.SetActive(true); 
    }

    public void OnClickSound()
    {
        SoundManager.Play("ButtonClickSFX2");

        if (SoundManager.IsSound == false)
        {
            SoundManager.SetPlayerPrefsSFXVolume(1);
            soundX.SetActive(false);
        }
        else
        {
            SoundManager.SetPlayerPrefsSFXVolume(0);
            soundX.SetActive(true);
        }
    }

    public void OnClickStart()
    {
   		SoundManager.Play("ButtonClickSFX");

        // load level
        GameObject loadingPrefab = Resources.Load<GameObject>("ui/loading");
        // The loading screen is made from the Resources prefab "ui/loading"; PrepareLoad(1) runs
        // before DoLoadIn("map").
        GameObject loading = Instantiate(loadingPrefab);
        loading.GetComponent<Dialog_Loading>().PrepareLoad(1);
        loading.GetComponent<Dialog_Loading>().DoLoadIn("map");
    }
}

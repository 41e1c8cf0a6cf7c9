/*
 * Pause overlay: when enabled it slides its content in, dims the backing panel, then freezes the
 * game by setting Time.timeScale to 0. Closing slides the content back out, restores time, fades
 * the panel and deactivates the whole object. Restart and home hand a scene to the loading prefab
 * with a callback that sets timeScale back to 1.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Dialog_Pause : MonoBehaviour {
    [SerializeField] Transform  canvas;
    [SerializeField] Image      panel;
    [SerializeField] Transform  root;
    [SerializeField] Vector2    end;
    [SerializeField] Color      color;
    [SerializeField] GameObject mute_music;
    [SerializeField] GameObject mute_sound;

    void OpenDialog() {
        // The slide target keeps its serialized y but takes the camera's x, and root gets the same
        // x, so the slide is purely vertical and centred on the view.
        this.end    = new Vector2(Camera.main.transform.position.x, end.y);
        root.position   = new Vector2(end.x, root.position.y);
        root.gameObject.SetActive(true);
        panel.color = color;

        // From() makes end the start point, so the content moves from end to the position just
        // set. Time is frozen only after it lands, and the fade is unscaled so it can still play
        // at timeScale 0.
        root.DOMove(end, 0.5f, false).From()
            .SetEase(Ease.OutBack)
            .OnComplete(delegate {
                panel.DOFade(0.5f, 0.5f).SetUpdate(true);
                Time.timeScale = 0;
            });
    }

    void CloseDialog() {
        // This tween is unscaled because timeScale is 0 while the dialog is open.
        root.DOMove(end, 0.5f, false).SetUpdate(true)
            .SetEase(Ease.InBack)
            .OnComplete(delegate {
                root.gameObject.SetActive(false);
                // With root back at zero, the next OpenDialog slides the content in to y 0.
                root.position = Vector2.zero;
                panel.DOFade(0, 0.5f).OnComplete(delegate () { gameObject.SetActive(false); });
                Time.timeScale = 1;
            });
    }

    void OnEnable() {
        OpenDialog();
        // Each mute icon is shown while its channel is off, which keeps it in step with the saved
        // state.
        if (!SoundManager.IsMusic)
        {
            mute_music.SetActive(true);
        }
        else
        {
            mute_music.SetActive(false);
        }
        if (!SoundManager.IsSound)
        {
            mute_sound.SetActive(true);
        }
        else
        {
            mute_sound.SetActive(false);
        }
    }

    public void OnClickClose() {
        CloseDialog();
    }

    public void OnClickMusic()
    {
        // Volume toggles between 1 and 0, and the icon follows the new state.
        if (!SoundManager.IsMusic)
        {
            SoundManager.SetPlayerPrefsMusicVolume(1);
            mute_music.SetActive(false);
        }
        else
        {
            SoundManager.SetPlayerPrefsMusicVolume(0);
            mute_music.SetActive(true);
        }
    }

    public void OnClickSound()
    {
        if (!SoundManager.IsSound)
        {
            SoundManager.SetPlayerPrefsSFXVolume(1);
            mute_sound.SetActive(false);
        }
        else
        {
            SoundManager.SetPlayerPrefsSFXVolume(0);
            mute_sound.SetActive(true);
        }
    }

    public void OnClickResume() {
        CloseDialog();
    }

    public void OnClickRestart() {
        // Restart loads "game" and home loads "map".
        GameObject loading = (GameObject)Resources.Load("ui/loading");
        GameObject loadingGO = Instantiate(loading);
        loadingGO.GetComponent<Dialog_Loading>().LoadOutLogo();
        loadingGO.GetComponent<Dialog_Loading>().DoLoadIn("game", () => {
            Time.timeScale = 1;
        });
    }

    public void OnClickHome() {
        GameObject loading = (GameObject)Resources.Load("ui/loading");
        GameObject loadingGO = Instantiate(loading);
        loadingGO.GetComponent<Dialog_Loading>().LoadOutLogo();
        loadingGO.GetComponent<Dialog_Loading>().DoLoadIn("map", () => {
            Time.timeScale = 1;
        });
    }  
}

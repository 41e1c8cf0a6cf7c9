/*
 * Settings overlay with the same slide-in, dim and slide-out behaviour as the pause dialog, but it
 * never changes Time.timeScale. Music and sound buttons play a click, flip the saved volume
 * between 1 and 0, and keep each mute icon matching SoundManager.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Dialog_Setting : MonoBehaviour {
    [SerializeField] Image      panel;
    [SerializeField] Transform  root;
    [SerializeField] Vector2    end;
    [SerializeField] Color      color;
    [SerializeField] GameObject mute_music;
    [SerializeField] GameObject mute_sound;

    void OpenDialog() {
        // The target takes the camera's x and keeps its serialized y; root is placed at that x so
        // the slide is purely vertical.
        this.end = new Vector2(Camera.main.transform.position.x, end.y);
        root.position = new Vector2(end.x, root.position.y);
        root.gameObject.SetActive(true);
        panel.color = color;

        // From() plays the move from end back to root's current position, with a slight overshoot
        // from OutBack.
        root.DOMove(end, 0.5f, false).From()
            .SetEase(Ease.OutBack).SetUpdate(true)
            .OnComplete(delegate {
                // Unscaled, as the slide-in, so the panel still dims if opened while time is frozen
                // elsewhere.
                panel.DOFade(0.5f, 0.5f).SetUpdate(true);
            });
    }

    void CloseDialog() {
        // Unscaled, the fade too, so closing works even when timeScale is 0.
        root.DOMove(end, 0.5f, false)   .SetUpdate(true)
            .SetEase(Ease.InBack)
            .OnComplete(delegate {
                root.gameObject.SetActive(false);
                // With root reset to zero, the next open slides the content in to y 0.
                root.position = Vector2.zero;
                panel.DOFade(0, 0.5f).SetUpdate(true).OnComplete(delegate () { gameObject.SetActive(false); });
            });
    }

    void OnEnable() {
        OpenDialog();
        // Each mute icon is shown while its channel is off.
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
        SoundManager.Play("ButtonClickSFX");
        CloseDialog();
    }

    public void OnClickMusic()
    {
        // The click plays before the toggle, so it still sounds when the sound channel is about to
        // be muted.
        SoundManager.Play("ButtonClickSFX2");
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
        SoundManager.Play("ButtonClickSFX2");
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
}

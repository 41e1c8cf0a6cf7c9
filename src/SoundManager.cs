/*
 * Keeps one GameObject that survives scene loads, with a looping AudioSource for music and a
 * second one for effects, created on the first call and reused after that. Every public method
 * runs Init first, which copies the stored integer settings into both volumes, so a changed
 * setting applies at once.
 */
using UnityEngine;

/// <summary>
/// Music and sound effects, each on or off by its volume kept in PlayerPrefs; the clips are played by
/// name on two AudioSources that live across scenes.
/// </summary>
public static class SoundManager
{
    private const string MusicVolumeKey = "MusicVolume";
    private const string SFXVolumeKey = "SFXVolume";
    private static AudioSource music;
    private static AudioSource sfx;

    public static bool IsMusic
    {
        get { return PlayerPrefs.GetInt(MusicVolumeKey, 1) > 0; }
    }

    public static bool IsSound
    {
        get { return PlayerPrefs.GetInt(SFXVolumeKey, 1) > 0; }
    }

    public static void Init()
    {
        if (music == null)
        {
            GameObject go = new GameObject("SoundManager");
            Object.DontDestroyOnLoad(go);
            music = go.AddComponent<AudioSource>();
            music.loop = true;
            sfx = go.AddComponent<AudioSource>();
        }
        // An unset key reads as 1, so music and effects both start on.
        music.volume = PlayerPrefs.GetInt(MusicVolumeKey, 1);
        sfx.volume = PlayerPrefs.GetInt(SFXVolumeKey, 1);
    }

    public static void Play(string name)
    {
        Init();
        // Effects are skipped when they are off, while PlayMusic always plays and is silenced only
        // by the volume 0 that Init set.
        if (IsSound)
        {
            sfx.clip = new AudioClip { name = name };
            sfx.Play();
        }
    }

    public static void PlayMusic(string name)
    {
        Init();
        music.clip = new AudioClip { name = name };
        music.Play();
    }

    public static void SetPlayerPrefsMusicVolume(int volume)
    {
        PlayerPrefs.SetInt(MusicVolumeKey, volume);
        Init();
    }

    public static void SetPlayerPrefsSFXVolume(int volume)
    {
        PlayerPrefs.SetInt(SFXVolumeKey, volume);
        Init();
    }
}

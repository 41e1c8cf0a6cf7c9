/*
 * Keeps one persistent music object across scenes; a later copy removes its own component, and
 * Start stops the AudioSource from auto-playing.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MusicManager : MonoBehaviour
{
	public enum RepeatMode
	{
		Playlist,
		Track,
		None
	}

	public static MusicManager Instance;
	[SerializeField]
	private float volume;
	public bool PlayOnAwake = false;
	AudioSource source;

	void Awake ()
	{
		if (Instance == null) {
			DontDestroyOnLoad (gameObject);
			Instance = this;
		} else {
			// Destroy(this) removes only this component, not the duplicate's GameObject.
			Destroy (this);
		}
	}

	// Start is called before the first frame update
	void Start ()
	{
		source = GetComponent<AudioSource>();
		source.playOnAwake = false;
    }
}

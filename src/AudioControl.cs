using UnityEngine;

/// <summary>
/// Plays the game's sounds by clip name through one audio source. A name with no clip plays nothing.
/// </summary>
public class AudioControl : MonoBehaviour {

	public static AudioControl Instance;

	public AudioSource _audio;

	public AudioClip[] clips;

	void Awake () {
		Instance = this;
	}

	public void OpenSound (string name)
	{
		for (int i = 0; i < clips.Length; i++) {
			if (clips [i].name == name) {
				_audio.PlayOneShot (clips [i]);
			}
		}
	}
}

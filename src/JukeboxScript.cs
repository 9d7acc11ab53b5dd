using UnityEngine;

/// <summary>
/// The menu music, on the object the splash keeps alive across scenes. The static calls reach the
/// live jukebox; with none in the scene they do nothing.
/// </summary>
public class JukeboxScript : MonoBehaviour {

	public AudioSource music;

	/// <summary>The music setting: true when the "music" preference is 0.</summary>
	public static bool soundOff = false;

	private static JukeboxScript jukebox;

	private bool fading = false;
	private float fadeFrom;
	private float fadeTo;
	private float fadeTime;
	private float fadeTimer;

	void Start () {
		jukebox = this;
		soundOff = PlayerPrefs.GetInt("music", 1) == 0;
		music.volume = soundOff ? 0.0f : 1.0f;
		music.Play();
	}

	// Fades run on game time, from the volume at the call to the target.
	void Update () {
		if (!fading) {
			return;
		}
		fadeTimer += Time.deltaTime;
		float t = fadeTime > 0.0f ? Mathf.Clamp(fadeTimer / fadeTime, 0.0f, 1.0f) : 1.0f;
		music.volume = fadeFrom + (fadeTo - fadeFrom) * t;
		if (t >= 1.0f) {
			fading = false;
		}
	}

	private void fade(float to, float seconds) {
		fadeFrom = music.volume;
		fadeTo = to;
		fadeTime = seconds;
		fadeTimer = 0.0f;
		fading = true;
	}

	public static void switchOffSound(float seconds) {
		if (jukebox == null) {
			return;
		}
		soundOff = true;
		jukebox.fade(0.0f, seconds);
	}

	public static void switchOnSound(float seconds) {
		if (jukebox == null) {
			return;
		}
		soundOff = false;
		if (!jukebox.music.isPlaying) {
			jukebox.music.Play();
		}
		jukebox.fade(1.0f, seconds);
	}

	/// <summary>Fades out without changing the setting (on leaving the menu).</summary>
	public static void switchFadeOff(float seconds) {
		if (jukebox == null) {
			return;
		}
		jukebox.fade(0.0f, seconds);
	}

	/// <summary>Starts the track over, at full volume unless the music is off.</summary>
	public static void rewindBoSelecta() {
		if (jukebox == null) {
			return;
		}
		jukebox.fading = false;
		jukebox.music.time = 0.0f;
		jukebox.music.Play();
		jukebox.music.volume = soundOff ? 0.0f : 1.0f;
	}
}

/*
 * Runs the splash sequence as a timed state machine. A black overlay fades out, the first sprite
 * holds and fades away, and the second sprite fades in and holds. The overlay then fades back in,
 * the loading text is shown and, if shouldLoad is set, sceneToLoad is loaded. Each state resets
 * timer when it moves on. A mouse click jumps straight to the final fade from any other state.
 */
using UnityEngine;

public class StartupOrchester : MonoBehaviour {
	
	public enum StartupState{
		FADE_IN,
		HANG,
		HANG_FADEOUT,
		HANG2_FADEIN,
		HANG2,
		FADE_OUT,
	};
	
	public AudioSource clickSound;
	
	public GameObject jukeBOX;
	
	
	public bool shouldLoad;
	public Renderer lasteTextRender;
	
	public StartupState state;
	public float fadeInTime;
	public float fadeOutTime;
	
	public float hang1FadeTime;
	public float hang1Time;
	public float hang2FadeTime;
	public float hang2Time;
	
	public SimpleSprite black;
	public SimpleSprite sprite1;
	public SimpleSprite sprite2;

	public string sceneToLoad;
	
	public float timer;
	// Use this for initialization
	void Start () {
		// Keeps the music object alive when the next scene loads.
		DontDestroyOnLoad(jukeBOX);
		
		timer=0.0f;
		
		Color c = Color.white;
		c.a = 0.0f;
		// The second sprite starts fully transparent so it can fade in later.
		sprite2.SetColor(c);
	}
	
	// Update is called once per frame
	void Update () {
		// The state check makes the click sound play once and keeps the final fade from
		// restarting.
		if( Input.GetMouseButtonDown(0) && state!=StartupState.FADE_OUT ){
			state = StartupState.FADE_OUT;
			timer = 0.0f;
			clickSound.Play();
		}
		
		Color c = Color.white;
		timer += Time.deltaTime;
		float norm = 0.0f;
		
		switch(state) {
			case StartupState.FADE_IN :
				// Example: fadeInTime 2 and timer 0.5 give norm 0.25, so the overlay alpha is
				// 0.75.
				norm = timer / fadeInTime;
				c.a = 1.0f-Mathf.Clamp(norm, 0.0f, 1.0f);
				black.renderer.material.color = c;
				if(timer >= fadeInTime) {state = StartupState.HANG;timer=0.0f;}
				break;
			case StartupState.HANG :
				if(timer >= hang1Time) { state = StartupState.HANG_FADEOUT;timer=0.0f; }
				break;
			case StartupState.HANG_FADEOUT :
				norm = timer / hang1FadeTime;
				c.a = 1.0f-Mathf.Clamp(norm, 0.0f, 1.0f);
				sprite1.SetColor(c);
				if(timer >= hang1FadeTime) { state = StartupState.HANG2_FADEIN;timer=0.0f;}
				break;
			case StartupState.HANG2_FADEIN :
				norm = timer / hang2FadeTime;
				c.a = Mathf.Clamp(norm, 0.0f, 1.0f);
				sprite2.SetColor(c);
				if(timer >= hang2FadeTime) { state = StartupState.HANG2;timer=0.0f; }
				break;
			case StartupState.HANG2 :
				if(timer >= hang2Time) { state = StartupState.FADE_OUT;timer=0.0f; }
				break;
			case StartupState.FADE_OUT :
				norm = timer / fadeOutTime;
				c.a = Mathf.Clamp(norm, 0.0f, 1.0f);
				black.renderer.material.color = c;
				// Timer is not reset here, so this branch runs every frame after the fade ends.
				if(timer >= fadeOutTime) { 
					lasteTextRender.enabled = true;
					if (shouldLoad) {
						Application.LoadLevel(sceneToLoad);
					}
				}
				break;
		}
	}
}

/*
 * Either start method shows the loading text and begins a fade to black; Update raises the overlay
 * alpha over fadeDuration seconds and then loads levelToLoad, while FixedUpdate lowers the crowd
 * volume.
 */
using UnityEngine;

public class BackToMainMenu : MonoBehaviour {
	
	public AudioSource crowdy;
	public GameObject laodingText;
	public SimpleSprite black;
	public float	fadeDuration;
	public bool 	fading;
	private float 	timer;
	
	public string levelToLoad;
	private float volumeOfCrowd;
	
	public void startMainMenu()
	{
		fading 	= 	true;
		timer	=	0;
		RegisterStart.showHighScore = false;
		laodingText.SetActiveRecursively(true);
	}
	
	
	public void startHighscore()
	{
		fading = true;
		timer = 0;
		RegisterStart.showHighScore = true;
		laodingText.SetActiveRecursively(true);
		
	}
	
	// Use this for initialization
	void Start (){
		
			laodingText.SetActiveRecursively(false);
		volumeOfCrowd	= crowdy.volume;
	}
	
	void Update (){
	black.renderer.enabled=fading;
		if(fading)
		{
			timer+=Time.deltaTime;
			Color theColor = Color.white;
			// Clamping keeps alpha within 0 to 1; with fadeDuration 2 and timer 1 it is 0.5.
			theColor.a = Mathf.Clamp(timer/fadeDuration,0.0f,1.0f);
			black.SetColor(theColor);
			if(timer>=fadeDuration)
			{
				JukeboxScript.rewindBoSelecta();
				Application.LoadLevel(levelToLoad);
			}
		}
		
	}
	void FixedUpdate () {
		if(fading)
		{
			// This is a geometric decay per physics step: after 10 steps the volume is about 0.31
			// of its start (0.89^10).
			crowdy.volume *=0.89f;
		}
	}
}

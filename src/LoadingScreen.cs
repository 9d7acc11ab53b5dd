/*
 * Runs a loading overlay as a three-state machine driven from Update. It fades the animation in
 * over fadeLengthSeconds, then activates the game scene on the next frame. It then counts the same
 * timer back down to fade the black sprite and deactivates the load scene at zero. Loading
 * messages cycle every showEachMessageSeconds throughout.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {

	public enum LoadState{
		LOAD_FADE_START,
		LOAD_MESSAGES,
		LOAD_FADE_OUT
	}
	
	public PackedSprite anim;
	public GameObject theLoadScene;
	public GameObject theGameScene;
	
	public SimpleSprite black;

	public LoadState state;

	public SpriteText funnyMessage;
	public string[] funnyMessagesWhileLoading;
	
	public float showEachMessageSeconds = 5f;
	public float fadeLengthSeconds = 2f;
	
	private int currMessage;
	private float messageTimer;
	public float fadeTimer;

	// Use this for initialization
	void Start () {
		state = LoadState.LOAD_FADE_START;
		fadeTimer = 0;
	}
	
	/// <summary>
	/// Called every frame in every state; the bounds check and the wrap to 0 keep an empty message
	/// array from being indexed.
	/// </summary>
	private void funnyMessageStuff(){
		
		//try show the current!
		if(currMessage < funnyMessagesWhileLoading.Length){
			funnyMessage.Text = funnyMessagesWhileLoading[currMessage];
		}
		
		//timer for showing new lines...
		messageTimer += Time.deltaTime;
		if(messageTimer >= showEachMessageSeconds){
			messageTimer = 0f;
			
			currMessage ++;
			if(currMessage >= funnyMessagesWhileLoading.Length){
				currMessage = 0;
			}
		}
		
	}
	
	/// <summary>
	/// Activates the game scene and then waits 4.5 seconds before the coroutine ends.
	/// </summary>
	private IEnumerator wakeUpTheGame(){
		
			theGameScene.SetActiveRecursively(true);
		yield return new WaitForSeconds(4.5f);
	}
	
	
	// Update is called once per frame
	void Update () {
		
		if(state == LoadState.LOAD_FADE_START){
			fadeTimer += Time.deltaTime;
			
			Color c = Color.white;
			// Alpha is the fraction of the fade that has elapsed, so with fadeLengthSeconds of 2,
			// a fadeTimer of 1 gives 0.5.
			c.a = Mathf.Clamp(fadeTimer / fadeLengthSeconds, 0f, 1f);
			
			anim.SetColor(c);
			
			if(fadeTimer >= fadeLengthSeconds){
				state = LoadState.LOAD_MESSAGES;
				funnyMessage.gameObject.SetActiveRecursively(false);
				anim.gameObject.SetActiveRecursively(false);
			}
		} else if(state == LoadState.LOAD_MESSAGES){
			Color cc = Color.white;
			funnyMessage.SetColor(cc);
			anim.SetColor(cc);
			
			state = LoadState.LOAD_FADE_OUT;
			
			theGameScene.SetActiveRecursively(true);
		} else if(state == LoadState.LOAD_FADE_OUT){
			// fadeTimer starts from where the fade-in left it, at least fadeLengthSeconds, so the
			// black sprite begins fully opaque and clears over about the same length of time.
			fadeTimer -= Time.deltaTime;
			
			Color c = Color.white;
			c.a = Mathf.Clamp(fadeTimer / fadeLengthSeconds, 0f, 1f);
			
			black.SetColor(c);
			
			if(fadeTimer <= 0){
				theLoadScene.SetActiveRecursively(false);
			}
		}
		
		
		funnyMessageStuff();
	}
}

using UnityEngine;

public class LoadSceneAfterFade : MonoBehaviour {

	public Renderer textRenderer;
	public string levelToLoad;

	private UIPanel myPanel;

	// Use this for initialization
	void Start () {
		myPanel = GetComponent<UIPanel>();
	}
	
	// Update is called once per frame
	void Update () {
		// Loads the level as soon as the panel has finished transitioning.
		if (myPanel.IsTransitioning == false) {
			textRenderer.enabled = true;
			JukeboxScript.switchFadeOff(7f);
			Application.LoadLevel(levelToLoad);
		}
	}
}

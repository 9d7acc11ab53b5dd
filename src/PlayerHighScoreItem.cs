using UnityEngine;

/// <summary>
/// Holds the text fields and flag for one row of a high score list.
/// </summary>
public class PlayerHighScoreItem : MonoBehaviour {
	public SpriteText playerName;
	public SpriteText playerScore;
	public SpriteText playerPlacement;
	public SuperFlag superFlag;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

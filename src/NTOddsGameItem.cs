using UnityEngine;

public class NTOddsGameItem : MonoBehaviour {

	public GameObject cell;
	public SpriteText subtext;
	public SpriteText score;
	public GameObject liveSymbol;
	
	public bool isLiveMatch = false;
	public bool isOddCell = true;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Set every frame so changes made to the flags elsewhere take effect.
		liveSymbol.SetActiveRecursively(isLiveMatch);
		cell.SetActiveRecursively(isOddCell);
	}
}

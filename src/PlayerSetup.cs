/*
 * Backs one player box in the list, copying its text fields and chosen flag into the Player at
 * playerIndex in PlayersInfo. PlayerBoxScript sets playerIndex and renumbers it after removals.
 * Start nudges all child transforms sideways by an aspect-dependent amount.
 */
using UnityEngine;

public class PlayerSetup : MonoBehaviour {
	public PlayerBoxScript boxList;
	
	int playerIndex;

	public UITextField playerName;
	public UITextField playerNumber;
	public SuperFlag superFlag;
	public DraktScript superDrakt;
    public GameObject removeButton;
	
	public GameObject inputBoxes;

    public float pixelHack;
	
	void Start () {
        foreach (Transform comp in this.GetComponentsInChildren<Transform>())
        {
            if (comp != this.transform)
            {
                Vector3 p = comp.position;
                // The offset is pixelHack times (1 - getAspectScale(1.5)), applied once to every
                // descendant except this transform.
                float s = (1.0f-GUIScaler.getAspectScale(1.5f));
                p.x += pixelHack*s;
                comp.position = p;
            }
        }
	}
	
	/// <summary>
	/// The order matters: the box list reads the player count before PlayersInfo removes the
	/// player.
	/// </summary>
	public void removePlayer() {
		UIListItemContainer myContainer = GetComponent<UIListItemContainer>();

		boxList.removePlayer(myContainer);
		PlayersInfo.removePlayer(playerIndex);
	}
	
	public void updatePlayerInfo() {
		Debug.Log("we got called");
		PlayersInfo.getPlayer(playerIndex).name = playerName.Text;
		
		if (playerNumber!=null) {
			PlayersInfo.getPlayer(playerIndex).tlf = playerNumber.Text;
		}
		
	}
	
	void Update () {
	
		// With only one player left, the remove button is hidden and deactivated so the last
		// player cannot be removed.
		if (PlayersInfo.getNumberOfPlayers()==1) {
			removeButton.renderer.enabled = false;
			removeButton.SetActiveRecursively(false);
		}
		
	}
	
	public void setPlayerIndex(int i) {
		playerIndex=i;
	}
	
	public void setPlayerText(string name, string tlf) {
		
		
		playerName.Text = name;
		if (playerNumber!=null) {
			playerNumber.Text = tlf;
		}
	}
	
	/// <summary>
	/// Sets the flag on the flag display, the stored Player and the jersey display together so all
	/// three stay in step.
	/// </summary>
	public void setPlayerFlag(int flagIndex) {
		Debug.Log("in the end the flag becomes "+flagIndex);
		
		superFlag.currentCountry = flagIndex;
		
		PlayersInfo.getPlayer(playerIndex).flagIndex = flagIndex;

		superDrakt.currentCountry = flagIndex;

	}
	
	
}

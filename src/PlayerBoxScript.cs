/*
 * Keeps a scroll list of editable player boxes in step with the static PlayersInfo list. addPlayer
 * creates a box and a Player whose defaults come from the saved preferences for the next slot.
 * removePlayer drops a box and renumbers the rest. The list's selection and snap delegates track
 * which box is selected for flag changes. The dot indicator and the player count text are updated
 * alongside.
 */
using UnityEngine;

public class PlayerBoxScript : MonoBehaviour
{
	
	public FlagListPopulator flagList;

	public AudioSource smallSound;
	


	public GameObject addMorePlayersButton;

	public Camera guiCam;
	public PlayerSelectedDotIndicator dotIndicator;


	public float motionSpeed;
	
	public UIListItemContainer playboxFab;
	public UIScrollList playerList;
	
	public SpriteText playerCount;
	
	
	/// <summary>
	/// Index of the list item whose PlayerSetup receives flag changes; it is set by the two list
	/// delegates.
	/// </summary>
	int selectedItem = 0;
	int currSelectedItem = 0;
	
	// some delegates
	
	private void MyDelegate( IUIObject obj )
	{
		
		Debug.Log(" haha " + obj.name);
		// this convenient we get the selected item
		if( playerList.SelectedItem != null )
		{
			selectedItem = playerList.SelectedItem.Index;
			
			dotIndicator.currentPlayer = selectedItem;
		}

	
		
	}

	private void SnappDella( IUIObject obj )
	{
		selectedItem = playerList.SnappedItem.Index;
		
		dotIndicator.currentPlayer = selectedItem;
	}
	
	void Start()
	{
		
		playerList.SetValueChangedDelegate( MyDelegate );
		playerList.AddItemSnappedDelegate( SnappDella );
	}
	
	/// <summary>
	/// Clears both the visible list and PlayersInfo, then adds one player, so the screen always
	/// restarts with a single box.
	/// </summary>
	public void addInitialPlayer() {
		flagList.turnOffAllGlow();
		playerList.ClearList(true);
		
		addMorePlayersButton.SetActiveRecursively(true);
		PlayersInfo.clearPlayers();
		addPlayer();
	}
	
	void Update()
	{
	
		
	}

	public void startingAGame() {
		PlayersInfo.publishToPrefFile();
		
		// Player 0's flag index decides the country handed to the game.
		JumperInterfaceInterface.country = PlayersInfo.getPlayer(0).flagIndex;
	}
	
	public void discardingAGame() {
		PlayersInfo.publishToPrefFile();
	}

	/// <summary>
	/// PlayerSetup calls this before PlayersInfo.removePlayer, so the player count read below still
	/// includes the removed player, hence n-1.
	/// </summary>
	public void removePlayer(UIListItemContainer item) {
		smallSound.Play();

		
		int wantedSelected=0;

		int wantedIndex = item.Index;
		
		// Example: removing index 2 of 3 sets the target to 1, the new last item. For index 1 of
		// 3, the loop below finds the item that moved into index 1.
		if (wantedIndex==playerList.Count-1) {
			wantedSelected = playerList.Count-2;
		}



		playerList.RemoveItem(item, true, false);

		// reindex
		for (int i = 0; i < playerList.Count; i++ ) {
			IUIListObject thisItem = playerList.GetItem(i);
			if (thisItem.Index==wantedIndex) {
				wantedSelected = thisItem.Index;
			}
			// Renumbers every remaining box to its list position so its playerIndex matches
			// PlayersInfo once that list drops the same entry.
			thisItem.gameObject.GetComponent<PlayerSetup>().setPlayerIndex(i);
		}




		playerList.ScrollToItem( wantedSelected, 0.5f);
		
		
		int n = PlayersInfo.getNumberOfPlayers();
		playerCount.Text = "antall spillere:" + (n-1);
		
		dotIndicator.amountOfPlayers = (n-1);
		addMorePlayersButton.SetActiveRecursively(true);
	}
	
	public void addPlayer()
	{
		UIListItemContainer newBox = Instantiate( playboxFab ) as UIListItemContainer;
		
		// n is the count before adding, so it is both the new player's index and the preference
		// slot its defaults come from.
		int n = PlayersInfo.getNumberOfPlayers();
		playerCount.Text = "antall spillere:" + (n+1);
		
		
		dotIndicator.amountOfPlayers = n+1;
		dotIndicator.currentPlayer = n;
		
		
		
		Player newPlayer = PlayersInfo.AddPlayer(PlayersInfo.getPlayerName(n), PlayersInfo.getPlayerFlag(n), PlayersInfo.getPlayerTlf(n));
		newPlayer.flagIndex = PlayersInfo.getPlayerFlagIndex(n);
		
		PlayerSetup playerSetup = newBox.GetComponent<PlayerSetup>();
		playerSetup.setPlayerText(newPlayer.name, newPlayer.tlf);
		playerSetup.setPlayerIndex(n);
		playerSetup.boxList = this;
		playerSetup.setPlayerFlag(newPlayer.flagIndex);
		
		
		
		Vector3 pos = playerSetup.inputBoxes.transform.position;
		pos.y = addMorePlayersButton.transform.position.y;
		
		// Checked after AddPlayer, so the add button disappears once the third player exists.
		if (PlayersInfo.getNumberOfPlayers()>=3) {
			addMorePlayersButton.SetActiveRecursively(false);
		}


		
		// updateSelectedPlayersFlag reads this Data back as the PlayerSetup.
		newBox.Data = playerSetup;
		newBox.RenderCamera = guiCam;
		
		playerList.AddItem(newBox, string.Empty);
		// back up the list to the end she goes.
		playerList.ScrollToItem(newBox, motionSpeed);

		playerList.SetSelectedItem(playerList.Count-1);
	}

	public void updateSelectedPlayersFlag(int flagIndex) {
		smallSound.Play();
		Debug.Log("on our way FLAG "+ flagIndex);
		PlayerSetup playerSetup = (PlayerSetup) playerList.GetItem(selectedItem).Data;
		playerSetup.setPlayerFlag(flagIndex);
	}
	
}

/*
 * Runs the in-game HUD for a two-round, turn-based jumping contest among the players in
 * PlayersInfo, polling JumperInterfaceInterface every frame from Update. On the frame the small
 * score panel appears, doGUIpdate advances the current player and round. While the big panel with
 * judges is shown, whenLandedStuff stores the jump's results in that round's slot, then after
 * showJudgesFor seconds either resets for the next jumper or builds the ranked end screen.
 * Second-round scores become background save tasks whose futures Update polls, and when
 * international is false the lotto and odds panels are driven too.
 */
using UnityEngine;
using System.Collections;
using Executors;

public class IngameGUIMaster : MonoBehaviour {

	/// <summary>
	/// Tasks submitted here produce futures that Update polls each frame rather than blocking on
	/// them.
	/// </summary>
	private IExecutor myExecutor = new ImmediateExecutor();
	private bool haveWeGottenOddsGame = false;

	/// <summary>
	/// One pending save per player index, sized in Start from the player count at that moment; a
	/// slot is null when nothing is pending.
	/// </summary>
	private Future<string>[] highScorePlayers;

	public GameObject NTManyOdds;
	public bool inShowManyOdds = false;

	public LottoBanner lotto;
	public NTOddsBombe oddsBombe;
	private bool displayLotto = false;
	private bool didTryToFetchOdds = false;



	private bool firstTime = true;
	
	private int currPlayer;
	private int jumpCount = 1;
	
	public float judgeTimer;
	public float showJudgesFor = 10f;
	
	public GameObject tipsJump;
	public GameObject tipsLand;
	public GameObject tipsStart;
	
	public GameObject tapControll;
	
	public GameObject endGame;
	public bool international = true;
	
	public GameObject windDisplay;
	public GameObject smallSuper;
	public GameObject super;
	
	public GameObject superJudge;
	public GameObject topScore;
	public GameObject superScore;
	
	public PlayerIngameGUI playerGame;
	public PlayerIngameGUI playerGameRound1;
	public PlayerIngameGUI[] playersEnd;
	private EZScreenPlacement superScreenPlacement;
	
	public SpriteText roundOf;
	public SpriteText scoreTop;
	public SpriteText scoreTopLabel;

	public SpriteText[] judges;
	
	public SuperFlag playerFlag;

	private string lastState = string.Empty;
	
	private bool showLottoBanner = false;
	
	
	/// <summary>
	/// Everything before the first yield runs before the first Update, so highScorePlayers is
	/// already allocated when Update starts polling it.
	/// </summary>
	IEnumerator Start(){

		if(international == false) {
			NTManyOdds.SetActiveRecursively(false);
		}
		
		// Guarantees at least one player, so index 0 is valid for the name, flag and score lookups
		// below.
		if(PlayersInfo.getNumberOfPlayers() == 0){
		
			currPlayer = 0;
			
			PlayersInfo.AddPlayer(PlayersInfo.getPlayerName(currPlayer),PlayersInfo.getPlayerFlag(currPlayer),PlayersInfo.getPlayerTlf(currPlayer));
			
		}

		int numOfPlayers = PlayersInfo.getNumberOfPlayers();
		highScorePlayers = new Future<string>[numOfPlayers];
		
		
		superScreenPlacement = super.GetComponent<EZScreenPlacement>();
		
		playerGame.playerName.Text = PlayersInfo.getPlayer(currPlayer).name;
		playerGameRound1.playerName.Text = PlayersInfo.getPlayer(currPlayer).name;
		
		JumperInterfaceInterface.country = PlayersInfo.getPlayer(currPlayer).flagIndex;
		
		writeRound1Score(currPlayer);
		writeRound2Score(currPlayer);

		scoreTop.Text = PlayersInfo.getTopLength() + "m";
		
		haveWeGottenOddsGame = false;
		
		if(international == false) {

			showLottoBanner = false;

			// Waits for the lotto fetcher to finish initialising before asking whether a banner
			// should be tried; the result is only applied at the end screen.
			yield return StartCoroutine(lotto.initFetcher());
			if(lotto.shouldTryBanner()) {
				showLottoBanner = lotto.trySettingBanner();
			}
		}


	}

	private void writeJudgeScore(){
		// Each judge's style mark is shown with one decimal, e.g. 18.04 becomes "18.0".
		judges[0].Text = string.Format("{0:0.0}",JumperInterfaceInterface.Style1());
		judges[1].Text = string.Format("{0:0.0}",JumperInterfaceInterface.Style2());
		judges[2].Text = string.Format("{0:0.0}",JumperInterfaceInterface.Style3());
		judges[3].Text = string.Format("{0:0.0}",JumperInterfaceInterface.Style4());
		judges[4].Text = string.Format("{0:0.0}",JumperInterfaceInterface.Style5());
	}
	
	private void writeRound1Score(int index){
		
		playerGame.meter1.Text = PlayersInfo.getPlayer(index).meters1 + "m";
		playerGame.score1.Text = PlayersInfo.getPlayer(index).score1 + "p";
		
		playerGame.total.Text = PlayersInfo.getPlayer(index).getTotalScore() + "p";
	
		writeJudgeScore();
	}
	
	private void writeRound2Score(int index){
		
		playerGame.meter2.Text = PlayersInfo.getPlayer(index).meters2 + "m";
		playerGame.score2.Text = PlayersInfo.getPlayer(index).score2 + "p";
		
		playerGame.total.Text = PlayersInfo.getPlayer(index).getTotalScore() + "p";
		
		writeJudgeScore();
	}
	
	private bool haveTriedPushingScore = false;
	/// <summary>
	/// Only acts in the second round and at most once per jump; doGUIpdate clears
	/// haveTriedPushingScore whenever the small panel is shown, so the next jumper can push again.
	/// </summary>
	private void pushScore(){
		
		if(jumpCount != 1 && !haveTriedPushingScore){
			//should be done on second round after setting scores for second round
			
			HighscoreFetcher.tryToPushScoreToLocalHighScore(PlayersInfo.getPlayer(currPlayer));
			// Guards against a currPlayer beyond the array sized in Start.
			if (currPlayer < highScorePlayers.Length) {

				highScorePlayers[currPlayer] = myExecutor.Submit<string> (new HighScoreSaveTask (PlayersInfo.getPlayer (currPlayer),
					JumperInterfaceInterface.EasyMode ()));
			}
			haveTriedPushingScore = true;
		}
	}
	
	public void theResetStuff(){
		// Picks the next jumper's flag, wrapping to the first player; with 3 players and
		// currPlayer 2, setToCountry becomes 3 and then 0.
		int setToCountry = currPlayer +1;
		if(setToCountry >= PlayersInfo.getNumberOfPlayers()){
			setToCountry = 0;
		}
		JumperInterfaceInterface.country = PlayersInfo.getPlayer(setToCountry).flagIndex;
		
		JumperInterfaceInterface.pleaseReset = true;
		Debug.Log("doing  reset thing");
	}
	
	private bool hasTurnedOnEndGame = false;
	/// <summary>
	/// Runs once per end screen because of hasTurnedOnEndGame; doGUIpdate and turnOnManyOdds clear
	/// that flag so the screen can be rebuilt.
	/// </summary>
	private void turnOnEndGame(){
	
		if(hasTurnedOnEndGame){
			return;	
		}
		
		hasTurnedOnEndGame = true;

		endGame.SetActiveRecursively(true);
		super.SetActiveRecursively(false);
		
		windDisplay.SetActiveRecursively(false);
		
		int i = 0;
		
		var sortedPlayers = PlayersInfo.getPlayersSortedOnScore();
		
		// Fills the end slots in score order with rank i+1 and hides any slot beyond the number of
		// players.
		foreach(var pl in playersEnd){
			
			if(i < sortedPlayers.Count){
				
				StartCoroutine(recursiveSetActive(pl.gameObject, true));
				pl.gameObject.SetActiveRecursively(true);
				pl.publishScores(sortedPlayers[i], i+1);
				
			} else {
				pl.gameObject.SetActiveRecursively(false);	
			}
			
			i ++;
		}
	}

	/// <summary>
	/// Activates or deactivates the object and all of its descendants, inactive ones included, one
	/// object per frame.
	/// </summary>
	private IEnumerator recursiveSetActive(GameObject parGob, bool acti){
		foreach(Transform transGob in parGob.GetComponentsInChildren<Transform>(true)){
			
			transGob.gameObject.active = acti;
			yield return null;
		}
	} 
	
	/// <summary>
	/// A staggered form of turnOnEndGame that spreads activation over several frames, yielding
	/// between each player slot.
	/// </summary>
	private IEnumerator turnOnEndGameCoRut(){
		
		yield return StartCoroutine(recursiveSetActive(endGame, true));
		
		int pNum = 0;
		var sortPlayers = PlayersInfo.getPlayersSortedOnScore();
		foreach(var pGui in playersEnd){
			yield return null;
			
			if(pNum < sortPlayers.Count){
				StartCoroutine(recursiveSetActive(pGui.gameObject, true));
				pGui.publishScores(sortPlayers[pNum], pNum+1);
			} else {
				StartCoroutine(recursiveSetActive(pGui.gameObject, false));
			}
			
			pNum++;
		}
		
		StartCoroutine(recursiveSetActive(windDisplay, false));
		StartCoroutine(recursiveSetActive(super, false));
		
	}
	
	/// <summary>
	/// Called every frame while the big panel is shown; landing is false when the jumper fell,
	/// which keeps the jump out of the top-length record.
	/// </summary>
	private void whenLandedStuff(bool landing){
	
		// judgeTimer is zeroed every frame the small panel is up, so it counts the time since the
		// big panel appeared.
		judgeTimer += Time.deltaTime;
		
		// Until the jump's length, style and score are ready, only the timer advances.
		if(JumperInterfaceInterface.JumpLengthStyleAndScoreIsReady()){

			superScreenPlacement.screenPos.y = 0;
			superScreenPlacement.SetCamera();
			
			super.SetActiveRecursively(true);
			superJudge.SetActiveRecursively(true);
			superScore.SetActiveRecursively(true);
			topScore.SetActiveRecursively(false);
			
			if(landing){
				PlayersInfo.trySetTopLength(JumperInterfaceInterface.JumpLength());
			}
			
			// Round 1 fills score1, meters1 and fall1, and round 2 fills the second set; these
			// values are rewritten every frame while the panel shows.
			if(jumpCount == 1){
				//score
				PlayersInfo.getPlayer(currPlayer).score1 = JumperInterfaceInterface.Score();
				PlayersInfo.getPlayer(currPlayer).meters1 = JumperInterfaceInterface.JumpLength();
				PlayersInfo.getPlayer(currPlayer).fall1 = JumperInterfaceInterface.Fall();
				
				
				writeRound1Score(currPlayer);
				
				// The reset input is ignored during the first second so the judge scores can't be
				// skipped at once.
				if(InputControl.ResetInput() && judgeTimer >= 1f){
					theResetStuff();
				}
				
				
			} else {
				
				
				PlayersInfo.getPlayer(currPlayer).score2 = JumperInterfaceInterface.Score();
				PlayersInfo.getPlayer(currPlayer).meters2 = JumperInterfaceInterface.JumpLength();
				PlayersInfo.getPlayer(currPlayer).fall2 = JumperInterfaceInterface.Fall();
				
				writeRound2Score(currPlayer);
				
			}
		}
		
		if(judgeTimer >= showJudgesFor){
			
			if(jumpCount != 1){
				pushScore();
			}
			
			// In round 1 every jumper hands over to the next; in round 2 only the last player's
			// jump ends the contest instead.
			if(jumpCount == 1 || currPlayer != PlayersInfo.getNumberOfPlayers()-1){
				theResetStuff();
					
			} else{
				turnOnEndGame();
				
				// here to spawn the ODDS...
				if (international == false) {
					// When international is false, the end screen shows either the lotto banner
					// chosen in Start or the odds panel, whose games are fetched only once per
					// component.
					displayLotto = showLottoBanner;

					if(displayLotto) {
						oddsBombe.gameObject.SetActiveRecursively(false);
						lotto.gameObject.SetActiveRecursively(true);
					} else {
						lotto.gameObject.SetActiveRecursively(false);
					
						if(didTryToFetchOdds == false) {
							didTryToFetchOdds = true;
							oddsBombe.gameObject.SetActiveRecursively(true);
							if(haveWeGottenOddsGame == false) {
								oddsBombe.fetchGames();
								haveWeGottenOddsGame = true;
							}
						}
						
						oddsBombe.updateTheVisualState();
					}
				}
			}
		}
	}
	
	private bool lastSuperWithJudges = false;
	private bool lastShowSuper = false;
	/// <summary>
	/// Runs every frame unless the many-odds panel is open. Small panel visibility marks the
	/// waiting-to-jump phase and the big panel marks the judged landing.
	/// </summary>
	private void doGUIpdate(){
		
		tipsJump.SetActiveRecursively(JumperInterfaceInterface.IsReadyToJump());
		tipsLand.SetActiveRecursively(JumperInterfaceInterface.IsReadyToLand());
		tipsStart.SetActiveRecursively(JumperInterfaceInterface.IsReadyToStart());
		
		tapControll.SetActiveRecursively(JumperInterfaceInterface.IsAcceptingRotationInput());
		
		bool showSmallSuper = JumperInterfaceInterface.ShowSmallSuper();
		if(JumperInterfaceInterface.ShowSmallSuper()){
			
			hasTurnedOnEndGame = false;
			
			endGame.SetActiveRecursively(false);
			windDisplay.SetActiveRecursively(true);
			
			haveTriedPushingScore = false;
			
			// Advances state only on the first frame the small panel appears, so the turn moves
			// once per jump. The very first appearance keeps player 0 instead of incrementing.
			if(showSmallSuper && !lastShowSuper){
				
				scoreTop.Text = PlayersInfo.getTopLength() + "m";
				
				
				
				if(firstTime == true){
					firstTime = false;
				} else {
					currPlayer++;	
				}
				
				// Wrapping past the last player starts the next round; at round 3 the contest
				// restarts at round 1 and every player's scores are zeroed. With 2 players the
				// order is P0 r1, P1 r1, P0 r2, P1 r2, then P0 r1 again.
				if(currPlayer >= PlayersInfo.getNumberOfPlayers()){
					currPlayer = 0;
					jumpCount++;
				}
				
				
				//reset after second round
				if(jumpCount >= 3) {
					jumpCount = 1;

					displayLotto = !displayLotto;
					didTryToFetchOdds = false;
					
					foreach(Player p in PlayersInfo.players) {
						p.score1 = 0;
						p.meters1 = 0;
						
						p.score2 = 0;
						p.meters2 = 0;
					}
				}
				
				if(jumpCount == 1) {
					StartCoroutine(RegisterStart.logFirstRoundJumpEvent(JumperInterfaceInterface.EasyMode()));
				}
			}
			
			playerFlag.currentCountry = PlayersInfo.getPlayer(currPlayer).flagIndex;
			
			playerGame.playerName.Text = PlayersInfo.getPlayer(currPlayer).name;
			
			// Round 1 clears the current player's scores and blanks the score texts; round 2 shows
			// that player's round-1 result beside an empty round-2 slot.
			if(jumpCount == 1){
				//set all scores to 0
				PlayersInfo.getPlayer(currPlayer).score1 = 0f;
				PlayersInfo.getPlayer(currPlayer).meters1 = 0f;
				
				PlayersInfo.getPlayer(currPlayer).score2 = 0f;
				PlayersInfo.getPlayer(currPlayer).meters2 = 0f;
				
				writeRound1Score(currPlayer);
				writeRound2Score(currPlayer);
				
				playerGame.meter1.Text =string.Empty;
				playerGame.meter2.Text =string.Empty;
				
				playerGame.score1.Text =string.Empty; 
				playerGame.score2.Text =string.Empty;
				
				playerGame.total.Text =string.Empty;
				
				//small
				
				float theHackScale = Screen.height / 640f;
				
				// Lowers the panel in proportion to screen height against a 640-pixel base; a
				// 1280-high screen with GUIScaler.theScale of 1 gives -120.
				superScreenPlacement.screenPos.y = -60f * (theHackScale * GUIScaler.theScale);
				superScreenPlacement.SetCamera();
				scoreTop.Text = string.Empty;
				if (international) {
					scoreTopLabel.Text = "1st jump";
				} else {
					scoreTopLabel.Text = "1. omgang";
				}
			} else {

				superScreenPlacement.screenPos.y = 0;
				superScreenPlacement.SetCamera();
				
				playerGame.meter1.Text = PlayersInfo.getPlayer(currPlayer).meters1 + "m";
				playerGame.meter2.Text = string.Empty;
				
				playerGame.score1.Text = PlayersInfo.getPlayer(currPlayer).score1 + "p";
				playerGame.score2.Text = string.Empty;
				
				playerGame.total.Text = PlayersInfo.getPlayer(currPlayer).getTotalScore() + "p";
			
				scoreTop.Text = string.Empty;
				if (international) {
					scoreTopLabel.Text = "2nd jump";
				} else {
					scoreTopLabel.Text = "2. omgang";
				}
			}
			
			judgeTimer = 0;
			
		}
		
		// The visibility set here runs after whenLandedStuff, so it decides the final state of
		// super, topScore and superJudge each frame.
		bool superWithJudges = JumperInterfaceInterface.ShowBigSuper();
		if(superWithJudges){
			whenLandedStuff(!JumperInterfaceInterface.Fall());
		}
		
		
		super.SetActiveRecursively(showSmallSuper || superWithJudges);
		topScore.SetActiveRecursively(showSmallSuper);
		superJudge.SetActiveRecursively(superWithJudges);
		
		lastSuperWithJudges = superWithJudges;
		lastShowSuper = showSmallSuper;
	}
	
	public void turnOnManyOdds() {
		if(international) {
			return;
		}
		// Clearing this flag lets turnOffManyOdds rebuild the end screen, and inShowManyOdds stops
		// doGUIpdate from running while the panel is open.
		hasTurnedOnEndGame = false;
		inShowManyOdds = true;
		NTManyOdds.SetActiveRecursively(true);
		
		endGame.SetActiveRecursively(false);
		super.SetActiveRecursively(false);
	}
	
	public void turnOffManyOdds() {
		if(international) {
			return;
		}
		inShowManyOdds = false;
		NTManyOdds.SetActiveRecursively(false);
		turnOnEndGame();
		super.SetActiveRecursively(true);
	}
	
	void Update(){



		// A finished save is handed to RegisterStart.saveScore and its slot is cleared, so each
		// result is saved only once.
		for(int i = 0; i < highScorePlayers.Length; ++i){


			var future = highScorePlayers[i];
			if (future != null && future.IsDone) {
				StartCoroutine (RegisterStart.saveScore(future.GetResult()));
				highScorePlayers[i] = null;
			}
		}



		if (!inShowManyOdds) {
			doGUIpdate();
		}
	}
}

/*
 * Holds the static list of players for the current game, their per-round results and per-slot
 * defaults stored in PlayerPrefs. Slot i uses keys such as "player_name" + i. publishToPrefFile
 * saves the current list into slots 0 to Count-1, and the get methods read them back with fixed
 * defaults.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player {
	public string name;
	public int flagIndex;
	public string flag;
	public string tlf;
	
	
	public bool fall1;
	public bool fall2;
	public float meters1;
	public float meters2;
	
	public float score1;
	public float score2;
	
	
	public Player(Player p) {
		flag = p.flag;
		tlf = p.tlf;
		
		fall1 = p.fall1;
		fall2 = p.fall2;
		
		meters1 = p.meters1;
		meters2 = p.meters2;
		
		score1 = p.score1;
		score2 = p.score2;
	}
	
	public Player() {
		
	}
	
	public float getTotalScore() {
		// Rounds to one decimal: 4.26 + 3.1 = 7.36, times 10 is 73.6, rounded to 74, divided by 10
		// gives 7.4.
		return Mathf.Round(10.0f * (score1+score2) )/ 10.0f;
	}
}

public class PlayersInfo
{
	public PlayersInfo ()
	{
	}
	
	/// <summary>
	/// Replaced with a new list by removePlayer and clearPlayers, so a reference kept from earlier
	/// does not see those changes.
	/// </summary>
	public static List<Player> players = new List<Player>();
	private static string playerNameDefault = "spiller ";
	
	
	public static Player AddPlayer( string name, string flag, string tlf) {
		Player p = new Player();
		p.name = name;
		p.flag = flag;
		p.tlf = tlf;
		
		p.meters1 = 0.0f;
		p.meters2 = 0.0f;
		
		p.score1 = 0.0f;
		p.score2 = 0.0f;
		
		
		players.Add( p );
		
		return p;
	}
	
	public static Player getPlayer(int i) {
		return players[i];
	}
	
	public static int getNumberOfPlayers() {
		return players.Count;
	}
	
	/// <summary>
	/// Insertion sort, highest total first. A player is inserted before the first equal or lower
	/// total, so among ties the later player comes first.
	/// </summary>
	public static List<Player> getPlayersSortedOnScore() {
		List<Player> sortedList = new List<Player> ();
		
		foreach (Player currentP in players) {
			
			float biggestNew = currentP.getTotalScore();
			
			int inIndex = 0;
			bool inserted = false;
			foreach (Player insertedP in sortedList) {
				float biggestOld = insertedP.getTotalScore();
				if (biggestNew >= biggestOld) {
					sortedList.Insert(inIndex, currentP);
					inserted = true;
					break;
				}
				inIndex ++;
			}
			
			if(!inserted) { sortedList.Add(currentP); }
			
		}
		
		
		return sortedList;
	}
	
	
	/// <summary>
	/// An index outside the list removes nothing.
	/// </summary>
	public static void removePlayer(int ind) {
		List<Player> temp = new List<Player>();
		for (int i=0; i<players.Count; i++) {
			if (i!=ind) {
				temp.Add(players[i]);
			}
		}
		
		players = temp;
	}
	
	public static void clearPlayers() {
		players = new List<Player>();	
	}
	
	/// <summary>
	/// Writes only the current slots; slots above Count keep their older saved values.
	/// </summary>
	public static void publishToPrefFile() {
		int index = 0;
		foreach (Player p in players) {
			setPlayerName(p.name, index);
			setPlayerFlag(p.flag, index);
			setPlayerFlagIndex(p.flagIndex, index);
			setPlayerTlf(p.tlf, index);
			index++;
		}
		
	}
	
	public static string getPlayerName(int i) {
		// Slot 0 defaults to "spiller 1", since the number shown is i + 1.
		return PlayerPrefs.GetString("player_name" + i, playerNameDefault + (i+1));
	}
	
	public static string getPlayerFlag(int i) {
		return PlayerPrefs.GetString("player_flag" + i, "Norge");
	}
	
	public static int getPlayerFlagIndex(int i) {
		return PlayerPrefs.GetInt("player_flag_index" + i, 0);
	}
	
	public static string getPlayerTlf(int i) {
		return PlayerPrefs.GetString("player_tlf" + i, "Mobilnr");
	}
	
	public static void setPlayerName(string name, int i) {
		PlayerPrefs.SetString("player_name" + i, name);
	}
	
	public static void setPlayerFlag(string flag, int i) {
		PlayerPrefs.SetString("player_flag" + i, flag);
	}
	
	public static void setPlayerFlagIndex(int flagIndex, int i) {
		PlayerPrefs.SetInt("player_flag_index" + i, flagIndex);
	}
	
	public static void setPlayerTlf(string tlf, int i) {
		PlayerPrefs.SetString("player_tlf" + i, tlf);
	}

	public static float getTopLength() {
		return PlayerPrefs.GetFloat("toplength");
	}

	/// <summary>
	/// Keeps the largest length ever passed in; a missing key counts as 0.
	/// </summary>
	public static void trySetTopLength(float length) {
		float oldTop = PlayerPrefs.GetFloat("toplength", 0.0f);

		if(length>oldTop) {
			PlayerPrefs.SetFloat("toplength",length);
		}
	}
}

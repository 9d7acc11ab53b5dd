using UnityEngine;
using System.Globalization;

/// <summary>
/// The local high-score list: the ten best totals, best first, kept in PlayerPrefs as
/// "highscore_name"+i, "highscore_score"+i and "highscore_flag"+i, with "highscore_count" entries.
/// In the menu it shows the list when RegisterStart.showHighScore is set.
/// </summary>
public class HighscoreFetcher : MonoBehaviour {

	public UIScrollList list;
	/// <summary>Row prefab; it carries a PlayerHighScoreItem.</summary>
	public UIListItemContainer rowFab;

	private const int maxEntries = 10;

	/// <summary>
	/// Puts p's total before the first stored total it beats (an equal one stays ahead); the rest
	/// move down and the eleventh falls off.
	/// </summary>
	public static void tryToPushScoreToLocalHighScore(Player p) {
		float total = p.getTotalScore();
		int count = getCount();
		int at = 0;
		while (at < count && getScore(at) >= total) {
			at++;
		}
		if (at >= maxEntries) {
			return;
		}
		for (int i = Mathf.Min(count, maxEntries - 1); i > at; i--) {
			setEntry(i, getName(i - 1), getScore(i - 1), getFlag(i - 1));
		}
		setEntry(at, p.name, total, p.flagIndex);
		PlayerPrefs.SetInt("highscore_count", Mathf.Min(count + 1, maxEntries));
	}

	private static int getCount() {
		return Mathf.Min(PlayerPrefs.GetInt("highscore_count", 0), maxEntries);
	}

	private static string getName(int i) {
		return PlayerPrefs.GetString("highscore_name" + i, "");
	}

	private static float getScore(int i) {
		return PlayerPrefs.GetFloat("highscore_score" + i, 0.0f);
	}

	private static int getFlag(int i) {
		return PlayerPrefs.GetInt("highscore_flag" + i, 0);
	}

	private static void setEntry(int i, string name, float score, int flag) {
		PlayerPrefs.SetString("highscore_name" + i, name ?? "");
		PlayerPrefs.SetFloat("highscore_score" + i, score);
		PlayerPrefs.SetInt("highscore_flag" + i, flag);
	}

	void Start () {
		if (!RegisterStart.showHighScore) {
			gameObject.SetActiveRecursively(false);
			return;
		}

		int count = getCount();
		for (int i = 0; i < count; i++) {
			UIListItemContainer row = Instantiate(rowFab) as UIListItemContainer;
			PlayerHighScoreItem item = row.GetComponent<PlayerHighScoreItem>();
			item.playerPlacement.Text = (i + 1) + ".";
			item.playerName.Text = getName(i);
			item.playerScore.Text = getScore(i).ToString("0.0", CultureInfo.InvariantCulture) + "p";
			item.superFlag.currentCountry = getFlag(i);
			list.AddItem(row);
		}
		gameObject.SetActiveRecursively(true);
	}
}

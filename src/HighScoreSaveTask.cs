using System;
using System.Globalization;
using Executors;

// Builds the query string RegisterStart.saveScore sends for one finished player, e.g.
// "name=Ola%20N&tlf=12345678&flag=3&score=235.6&mode=normal".
public class HighScoreSaveTask : ICallable<string> {

	private string name;
	private string tlf;
	private int flagIndex;
	private float totalScore;
	private bool easyMode;

	// The player's values are taken now, so a later change does not alter what is sent.
	public HighScoreSaveTask(Player p, bool easyMode) {
		name = p.name;
		tlf = p.tlf;
		flagIndex = p.flagIndex;
		totalScore = p.getTotalScore();
		this.easyMode = easyMode;
	}

	public string Call() {
		return "name=" + Uri.EscapeDataString(name ?? "")
			+ "&tlf=" + Uri.EscapeDataString(tlf ?? "")
			+ "&flag=" + flagIndex.ToString(CultureInfo.InvariantCulture)
			+ "&score=" + Uri.EscapeDataString(totalScore.ToString(CultureInfo.InvariantCulture))
			+ "&mode=" + (easyMode ? "easy" : "normal");
	}
}

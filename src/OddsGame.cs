/// <summary>
/// Plain value holder for one odds entry: headline, subline, a live flag and score text.
/// </summary>
public struct OddsGame
{
	public string headline;
	public string subline;
	public bool liveGame;
	public string score;
}

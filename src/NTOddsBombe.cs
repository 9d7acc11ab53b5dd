/*
 * Fetches a list of games through the WebFetcher base class, flattens the JSON into one short text
 * line per game and writes those lines into oddsLines. parseStuff starts parseIt. parseIt walks
 * the JSON with accessData, which collects the string and number leaves of each array element into
 * a dictionary. handleGameObject then formats each dictionary into the shared output list. Every
 * step yields frames, so the work is spread over several frames. doneWorking becomes true only at
 * the very end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NTOddsBombe : WebFetcher
{
	
	public GameObject oddsGamesParent;

	
	public SpriteText[] oddsLines;
	public bool doneWorking;
	
	/// <summary>
	/// Lines of this length or longer are cut to this many characters plus "...".
	/// </summary>
	public int maxCharacters=16;
	
	List<string> output;
	
	/// <summary>
	/// Shared between the recursive accessData calls: each array element gets a new dictionary, and
	/// the string and number leaves below it are added under theKey.
	/// </summary>
	Dictionary <string, string> dict;
	string theKey;
	
	
	/// <summary>
	/// Tells the base class fetching is complete only once parseIt has finished, not when the
	/// download ends.
	/// </summary>
	public override bool doneFetching() {
		return doneWorking;
	}
	
	void Start () {
		oddsGamesParent.SetActiveRecursively(false);
	}
	
	public void fetchGames() {
		Debug.Log("calling fetch Game");
		doneWorking = false;
		oddsGamesParent.SetActiveRecursively(false);
		StartCoroutine(doWebCall());
	}
	
	IEnumerator parseIt(WWW web) {
		
		output = new List<string>();
		
		string oddsGames = web.text;										
		JSONObject j = new JSONObject(oddsGames);
		
		Debug.Log("calling access data");
		yield return StartCoroutine(accessData(j));
		
		int index =0;
		foreach (string s in output) {
			
			// Yields one frame per line. Output lines beyond oddsLines.Length are counted but not
			// shown.
			yield return null;
			
			if(index<oddsLines.Length) {
				
				if(s.Length>=maxCharacters) {
					
					oddsLines[index].Text = s.Substring(0,maxCharacters) + "...";
					
				}else {
					
				oddsLines[index].Text = s;
				}
				
				
			}
			
			index++;
		}
		
		oddsGamesParent.SetActiveRecursively(true);
		
		Debug.Log("we are done working");
		doneWorking = true;
	}
	
	protected override void parseStuff(WWW web) {
		StartCoroutine(parseIt(web));
	}
	
	
	/// <summary>
	/// Example: "Manchester United" (17 chars) with len 15 becomes "Manchester Unit.".
	/// </summary>
	string crimp(string src, int len) {
		if (src.Length>=len) {
			return src.Substring (0, Mathf.Min(src.Length, len)) + ".";
		}return src;
	}
	
	/// <summary>
	/// Requires the keys hometeam, awayteam, goalhome and goalaway; if one is missing, the
	/// Dictionary indexer throws KeyNotFoundException.
	/// </summary>
	IEnumerator handleGameObject(Dictionary <string, string> inDict) {
		
		string ans = inDict["hometeam"]+ " - " +inDict["awayteam"]+" "+inDict["goalhome"] +"-"+ inDict["goalaway"];
		
		// Shortens only team names of 15 or more characters, so the line can still reach
		// maxCharacters and be cut again in parseIt.
		if(ans.Length>=maxCharacters) {
		ans = crimp(inDict["hometeam"],15) + " - " +crimp(inDict["awayteam"],15)+" "+inDict["goalhome"] +"-"+ inDict["goalaway"];
		}
		
		output.Add(ans);
		yield return null;
	}
	
	IEnumerator accessData(JSONObject obj){
		
		yield return null;
		
		Debug.Log("in an access data");
		
        switch(obj.type){
        case JSONObject.Type.OBJECT:
            int i = 0;
            while(i < obj.list.Count){
                string key = (string)obj.keys[i];
                JSONObject j = (JSONObject)obj.list[i];
				Debug.Log("key:"+key);
				theKey = key;
				yield return StartCoroutine(accessData(j));
                i++;
            }
            break;
        case JSONObject.Type.ARRAY:
			foreach(JSONObject j in obj.list){
				
				dict = new Dictionary<string,string>();
				
				Debug.Log("ARRAAAYOOO");
				yield return StartCoroutine(accessData(j));
				yield return StartCoroutine(handleGameObject(dict));
            }
            break;
        case JSONObject.Type.STRING:
			// Dictionary.Add throws on a duplicate key, so each game object must name each field
			// once.
			dict.Add( theKey, obj.str );
            break;
        case JSONObject.Type.NUMBER:
			dict.Add( theKey, string.Empty+obj.n );
            break;
        case JSONObject.Type.BOOL:
            Debug.Log(obj.b);
            break;
        case JSONObject.Type.NULL:
            Debug.Log("NULL");
            break;
        }
	}
	
	/// <summary>
	/// Uses the inherited progressAnim, wasError and errorMessage. An error hides the games and the
	/// spinner. Otherwise the spinner shows until doneWorking is set.
	/// </summary>
	public void updateTheVisualState() {
		if (progressAnim!=null) {
			if(wasError) {
				oddsGamesParent.SetActiveRecursively(false);
				errorMessage.SetActiveRecursively(true);
				progressAnim.SetActiveRecursively(false);
			}else{
				errorMessage.SetActiveRecursively(false);
				progressAnim.SetActiveRecursively(!doneWorking);
			}
			
			
			
		}
	}
}

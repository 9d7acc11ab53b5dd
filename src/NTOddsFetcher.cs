/*
 * Downloads JSON from url once when the component starts, flattens each JSON array element into a
 * key/value dictionary and turns each one into a "home - away goals" text line. Callers poll
 * checkForOddsText until it returns a list, and wasError reports a failed download.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NTOddsFetcher : MonoBehaviour {

	public bool wasError;
	public string url = "";
	private bool parseDone = false;
	private ArrayList output;
	
	/// <summary>
	/// Runs as a coroutine that Unity resumes once the request finishes. On a network error output
	/// is never built, so checkForOddsText keeps returning null.
	/// </summary>
	IEnumerator Start() {

        wasError = false;
        WWW web = new WWW(url);
		yield return web;
        if (web.error != null)
        {
            wasError = true;
        }else{
               output = new ArrayList();
	          string js = web.text;
	          JSONObject j = new JSONObject(js);
	          accessData(j);
	          parseDone = true;
            wasError = false;
        }
	}

	/// <summary>
	/// Returns null until parsing has finished, so a null result means still loading or failed;
	/// wasError tells which.
	/// </summary>
	public ArrayList checkForOddsText(){
		if (!parseDone){
			return null;
		}
		return output;
	}
	
	
	
	/// <summary>
	/// Shared by the recursive accessData calls: theKey holds the most recent object member name,
	/// and dict collects leaf values for the array element being walked.
	/// </summary>
	private Dictionary<string,string> dict;
	private string theKey;
	
	/// <summary>
	/// Throws KeyNotFoundException if the element lacks any of the four keys; numeric goals arrive
	/// already turned into text, e.g. 2 becomes "2".
	/// </summary>
	private void handleGameObject(Dictionary<string,string> inDict){
      string line1 = inDict["hometeam"] + " - " + inDict["awayteam"] + " " + inDict["goalhome"] + "-" + inDict["goalaway"];
      output.Add(line1);
		
	}
	
	
	/// <summary>
	/// Walks the JSON tree depth-first. Object members set theKey before recursing, so strings and
	/// numbers are stored under their own member name. Each array element gets a fresh dict, which
	/// is handed to handleGameObject once that element has been walked. A repeated key within one
	/// element makes dict.Add throw.
	/// </summary>
	private void accessData(JSONObject obj){
	    switch(obj.type){
			case JSONObject.Type.OBJECT:
				for(int i = 0; i < obj.list.Count; i++){
					string key = (string)obj.keys[i];
					JSONObject j = (JSONObject)obj.list[i];
					theKey = key;
					accessData(j);
				}
			break;
			case JSONObject.Type.ARRAY:
				foreach(JSONObject j in obj.list){
					dict = new Dictionary<string, string>();
					Debug.Log("ARRAAAYOOO");
					accessData(j);
					handleGameObject(dict);
					foreach(KeyValuePair<string,string> kvp in dict){
					   Debug.Log(kvp.Key + "  --  "+kvp.Value);
					}
				}
			break;
			case JSONObject.Type.STRING:
				dict.Add(theKey,obj.str);
			break;
			case JSONObject.Type.NUMBER:
				dict.Add(theKey,""+obj.n);
			break;
			case JSONObject.Type.BOOL:
				Debug.Log(obj.b);
			break;
			case JSONObject.Type.NULL:
				Debug.Log("NULL");
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

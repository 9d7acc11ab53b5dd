/*
 * Fetches a JSON list of games through the WebFetcher base and converts each array element into an
 * OddsGame with a headline, subline and score. It then instantiates one scroll-list row per game
 * from scoreFab. Update drives a single fetch and the progress/error feedback. doneWorking turns
 * true only after every row is added, and that is what the progress indicator waits for.
 */
using UnityEngine;
using System.Collections.Generic;

public class NTOddsGames : WebFetcher {
  public int maxGameLength = 30;
  public UIScrollList scrollList;
  public UIListItemContainer scoreFab;
  public bool doneWorking;
  private List<OddsGame> output;
  private Dictionary<string,string> dict;
  private string theKey;


  /// <summary>
  /// Guards Update so the download is started at most once, even if it fails.
  /// </summary>
  private bool didTryFetching = false;
  public override bool doneFetching() {
    return doneWorking;
  }


  protected override void parseStuff(WWW web) {
    output = new List<OddsGame>();

    // Decodes the raw response bytes as UTF-7 instead of using web.text.
    string js = System.Text.Encoding.UTF7.GetString(web.bytes); 
    JSONObject j = new JSONObject(js);
		accessData(j);

    // Alternates on each row so NTOddsGameItem can stripe even and odd cells.
    bool oddCell = false;
    foreach (OddsGame game in output) {
      UIListItemContainer elem = Object.Instantiate(scoreFab) as UIListItemContainer;
      NTOddsGameItem item = elem.GetComponent<NTOddsGameItem>();
      // Rows without a score get 8 more characters of headline, so with maxGameLength 30 a
      // scoreless headline is cut at 38.
      int biggerMaxGameLength = maxGameLength;
      if(game.score.Length == 0){
        biggerMaxGameLength += 8;
      }
      string lined_text = game.headline;

      // A headline at or over the limit keeps its first limit characters plus a dot; a
      // 35-character headline with limit 30 becomes 31 characters.
      if(game.headline.Length >= biggerMaxGameLength){
        lined_text = game.headline.Substring(0,Mathf.Min(game.headline.Length,biggerMaxGameLength)) + ".";
      }
      scrollList.AddItem(elem, lined_text);

      // The score and subtext are filled in only if the prefab carries an NTOddsGameItem;
      // otherwise the row shows just the headline.
      if (item != null) {
        item.subtext.Text = game.subline;
        item.isLiveMatch = game.liveGame;
        item.score.Text = game.score;
        item.isOddCell = oddCell;
      }
      oddCell = !oddCell;
    }
    doneWorking = true;
  }


  /// <summary>
  /// Uses the same cut rule as the row headline: crimp("Barcelona", 6) gives "Barcel.", and a
  /// string shorter than len is returned unchanged.
  /// </summary>
  private string crimp(string src, int len){
      if(src.Length >= len){
        return src.Substring(0,Mathf.Min(src.Length,len)) + ".";
      }
      return src;
  }

  private void handleGameObject(Dictionary<string,string> inDict){
    // The k flag arrives either as a number or as a bool mapped to "1"/"0", so int.Parse accepts
    // both; any other value or a missing key throws.
    bool isLive = (int.Parse(inDict["k"]) == 1);

    string headline = inDict["f"]+". "+inDict["a"]+" - "+inDict["b"];
    // Team names are shortened only when the combined headline is too long. Live games allow up to
    // 29 characters and trim a and b to 13 and 11; other games allow 39 and trim to 18 and 16.
    if(isLive){
      if(headline.Length >= 30){
        headline = inDict["f"]+". "+crimp(inDict["a"],13)+" - "+crimp(inDict["b"],11);
      }  
    }else{
      if(headline.Length >= 40){
        headline = inDict["f"]+". "+crimp(inDict["a"],18)+" - "+crimp(inDict["b"],16);
      }
    }


    string subline = string.Empty;
    string scoreline = string.Empty;

      scoreline = inDict["m"];
    // Live games show no subline; other games show the n value.
    if(isLive){
      subline = string.Empty;
    }else{
      subline = inDict["n"];
    }

    OddsGame g = new OddsGame();
    g.headline = headline;
    g.subline = subline;
    g.liveGame = isLive;
    g.score = scoreline;

    output.Add(g);
  }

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
          accessData(j);
          handleGameObject(dict);
        }
     break;
     case JSONObject.Type.STRING:
        dict.Add(theKey,obj.str);
     break;
     case JSONObject.Type.NUMBER:
        dict.Add(theKey,""+obj.n);
     break;
     case JSONObject.Type.BOOL:
        // Booleans are stored as "1" or "0" so handleGameObject can parse them like numbers.
        dict.Add(theKey,obj.b ? "1" : "0");
        Debug.Log(obj.b);
     break;
     case JSONObject.Type.NULL:
        Debug.Log("NULL");
     break;
    }
  }

  // Update is called once per frame
  void Update () {
    doProgressionFeedback();
    // Starts the coroutine only when no fetch is in progress and no earlier attempt was made.
    if(!inFetching && !didTryFetching){
      didTryFetching = true;
      StartCoroutine(doWebCall ());
    }
  }
}

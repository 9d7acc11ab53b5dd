/*
 * Downloads JSON from url as soon as the component starts and turns each JSON array element into a
 * "home - away goalhome-goalaway" line. It adds one scroll-list row per line from scoreFab. The
 * parsing matches NTOddsFetcher, but the download runs through WebFetcher, so progress and error
 * state come from the base class.
 */
using UnityEngine;
using System.Collections.Generic;

public class NTOddsNews : WebFetcher {
  public UIScrollList scrollList;
  public UIListItemContainer scoreFab;
  public bool doneWorking;
  private List<string> output;
  private Dictionary<string,string> dict;
  private string theKey;


  public override bool doneFetching() {
    return doneWorking;
  }

  /// <summary>
  /// Starts the download right away. doneWorking, and with it doneFetching, stays false until
  /// parseStuff has added every row.
  /// </summary>
  void Start () {
    StartCoroutine(doWebCall());
  }


  protected override void parseStuff(WWW web) {
    output = new List<string>();



    string js = web.text;
    JSONObject j = new JSONObject(js);
		accessData(j);

    // Each line becomes the row text as is; no length trimming is applied here.
    foreach (string outstr in output) {
      UIListItemContainer elem = Object.Instantiate(scoreFab) as UIListItemContainer;
      scrollList.AddItem(elem, outstr);
    }
    doneWorking = true;
  }

  /// <summary>
  /// Throws KeyNotFoundException if an element lacks any of the four keys; accessData has already
  /// turned the numeric goals into text.
  /// </summary>
  private void handleGameObject(Dictionary<string,string> inDict){
    string line1 = inDict["hometeam"] + " - " + inDict["awayteam"] + " " + inDict["goalhome"] + "-" + inDict["goalaway"];
    output.Add(line1);

	}

  /// <summary>
  /// Follows the same depth-first walk as NTOddsGames, except that booleans are only logged, not
  /// stored, and each finished element's pairs are written to the log.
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
}

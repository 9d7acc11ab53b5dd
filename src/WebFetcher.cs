/*
 * Base component for screens that download from url. doWebCall performs one request and hands a
 * successful response to the overridable parseStuff. doProgressionFeedback toggles a spinner and
 * an error object from wasError and doneFetching.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WebFetcher : MonoBehaviour {

  public GameObject progressAnim;
  public GameObject errorMessage;
  public bool inFetching = false;
  public bool wasError = false;
  public string url = "";

  // Use this for initialization
  void Start () {

  }

  public IEnumerator doWebCall(){
    // Starts out set so that, when RegisterStart reports no internet, the call ends with wasError
    // true and the error object shows.
    wasError = true;
    if(RegisterStart.isInternetEnabled()){
      Debug.Log("doing webcall");
      wasError = false;
      inFetching = true;
      WWW web = new WWW (url);
      yield return web;
      inFetching = false;

      Debug.Log("got web");
      if (web.error != null)
      {
          Debug.Log("wass errror:"+web.error);
          wasError = true;
      }else{
         Debug.Log("doing parse on web");
         parseStuff(web);
      }
    }
    
  }

  /// <summary>
  /// Subclasses override this to report when their parsing is finished; while it returns false, the
  /// progress animation stays visible.
  /// </summary>
  public virtual bool doneFetching() {
    return true;
  }

  protected virtual void parseStuff(WWW web) {
  }


  public void doProgressionFeedback() {
    // Nothing is toggled unless progressAnim is assigned, and errorMessage is used only inside
    // this check.
    if (progressAnim != null) {
      if (wasError) {
        errorMessage.SetActiveRecursively(true);
        progressAnim.SetActiveRecursively(false);
      } else {
        errorMessage.SetActiveRecursively(false);
        progressAnim.SetActiveRecursively(!doneFetching());
      }
    }
  }

  // Update is called once per frame
  void Update () {
    doProgressionFeedback();
  }
}

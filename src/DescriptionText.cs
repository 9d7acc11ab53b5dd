/*
 * Downloads a JSON document from url, which is replaced by a fixed address on Android. It fills
 * two headlines and two scroll lists from the decoded fields, then hides the loader. Start runs as
 * a coroutine, so nothing appears until the request finishes. On an error the headlines stay empty
 * and only the second list gets a fixed message.
 */
using UnityEngine;
using System.Collections;
using System.Text;

using Ani;

public class DescriptionText : MonoBehaviour {

	public GameObject loader;
	
	public string 					url;
	public UIListItemContainer		textFab;
	public SpriteText	headline1;
	public SpriteText	headline2;
	public UIScrollList	list1;
	public UIScrollList	list2;
	
	IEnumerator Start () 
	{
		// Both headlines are cleared first so that no editor text shows while the request is
		// pending.
		headline1.Text = string.Empty;
		headline2.Text = string.Empty;
		
		if(Application.platform ==RuntimePlatform.Android)
		{
			 url = "http://contest.example/no/konkurranse/?source=android";
		}
			
       	WWW web = new WWW (url);
		yield return web;            
		if (web.error == null)
		   {
		   		loader.SetActiveRecursively(false);
		   
	   		 // The raw bytes are decoded as UTF-8 before JSON parsing.
	   		 string theText = (Encoding.UTF8.GetString(web.bytes));
	 
			JSONObject jobj = new JSONObject(theText);
			
			// Each value is found by key in the parsed object and its string is passed through
			// DecodeJsonString.
			headline1.Text 	=	JSONUtil.DecodeJsonString(JSONUtil.getObjectFromKey(jobj,	"overskrift1").str);
			string text1	= 	JSONUtil.DecodeJsonString(JSONUtil.getObjectFromKey(jobj,	"tekst1").str);
			headline2.Text 	= 	JSONUtil.DecodeJsonString(JSONUtil.getObjectFromKey(jobj,	"overskrift2").str);
			string text2	= 	JSONUtil.DecodeJsonString(JSONUtil.getObjectFromKey(jobj,	"tekst2").str);
			
			// Each list gets its own prefab instance, which receives its text through AddItem.
			UIListItemContainer text1Item 	= Instantiate(textFab) as UIListItemContainer;
			UIListItemContainer text2Item 	= Instantiate(textFab) as UIListItemContainer;
			
			list1.AddItem(text1Item,text1);
			list2.AddItem(text2Item,text2);
		}else
		{
			Debug.Log(web.error);
			
			headline1.Text 	= string.Empty;
			headline2.Text 	= string.Empty;
			string text2	= "MANGLER NETTFORBINDELSE";
			
			UIListItemContainer text2Item = Instantiate(textFab) as UIListItemContainer;
			list2.AddItem(text2Item,text2);
			loader.SetActiveRecursively(false);
		}  
		
		
	}
	
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}

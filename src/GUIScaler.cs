/*
 * Scales this object uniformly by the GUI camera's aspect divided by originalAspect and stores the
 * factor in static theScale.
 */
using UnityEngine;

public class GUIScaler : MonoBehaviour {

	public Camera 	guiCam;
	
	public float originalAspect = 1.5f;
	public float calculatedAspect ;
	public static float theScale;
	
	// Use this for initialization
	void Start () {
		
		calculatedAspect = guiCam.pixelWidth/guiCam.pixelHeight;
		
		theScale = (calculatedAspect / originalAspect);
		
		transform.localScale = new Vector3(theScale,theScale,theScale);
	}
	
	public static float getAspectScale(float origAspect)
	{
			Debug.Log("aspectsiy W:"+Screen.width);
		Debug.Log("aspectsiy H:"+Screen.height);
		

		// The casts avoid integer division: a 1920x1080 screen gives 1.778, and dividing by 1.5
		// returns about 1.185.
		float current = (float)Screen.width/(float)Screen.height;
		Debug.Log("aspectsiy:"+current);
		return current/origAspect;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

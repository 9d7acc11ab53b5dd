using UnityEngine;

public class PixelHack2 : MonoBehaviour {

	public float pixelHackX = 0;
	public float pixelHackY = 0;
	
	// Use this for initialization
	void Start () {
		Vector3 pixelPos = transform.position;

		
		// The nudge is scaled by how far getAspectScale(1.5f) is from 1, and is applied once at
		// start.
		float aspectDo = 1f - GUIScaler.getAspectScale(1.5f);
		
		Debug.Log ("aspect hack:" + aspectDo);
		
		pixelPos.x += pixelHackX * (aspectDo);
		pixelPos.y += pixelHackY * (aspectDo);
		
		this.transform.position = pixelPos;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

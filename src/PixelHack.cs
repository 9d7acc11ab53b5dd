using UnityEngine;

public class PixelHack : MonoBehaviour {

	public float pixelHackX = 0;
	public float pixelHackY = 0;
	
	// Use this for initialization
	void Start () {
		Vector3 pixelPos = transform.position;
		// Zero when getAspectScale returns 1, so then the nudge adds nothing; the shift scales
		// with the gap from 1.
		float aspectDo = 1f - GUIScaler.getAspectScale(1.5f);
		 
		pixelPos.x += pixelHackX * (aspectDo);
		pixelPos.y += pixelHackY * (aspectDo);
		this.transform.position = pixelPos;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Fades this object's material from opaque white to fully transparent over fadeInTime seconds,
 * then destroys the object.
 */
using UnityEngine;

public class AutoFadeIn : MonoBehaviour {
	public float fadeInTime;

	private float timer;
	
	void Start () 
	{
		timer=0;
	}
	
	void Update () 
	{
			timer+=Time.deltaTime;
		
		
		Color theColor = Color.white;
		theColor.a=1-(timer/fadeInTime);
		renderer.material.color = theColor;
		if(timer>=fadeInTime)
		{
			Destroy(this.gameObject);
		}
	}
}

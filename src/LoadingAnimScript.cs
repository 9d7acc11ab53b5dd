using UnityEngine;

public class LoadingAnimScript : MonoBehaviour {
	
	public float animSpeed;
	public GameObject loadingSprite;
	public SpriteText loadingText;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// A negative forward axis turns the sprite clockwise at animSpeed degrees per second.
		loadingSprite.transform.Rotate(-Vector3.forward, animSpeed * Time.deltaTime);
	}
}

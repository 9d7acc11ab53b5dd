using UnityEngine;

public class DraktScript : MonoBehaviour {
	public Texture2D[] textures;
	public int currentCountry = 0;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// An index past the end of the texture array leaves the current texture unchanged.
		if(currentCountry<textures.Length)
		{
		renderer.material.mainTexture = textures[currentCountry];
		}
		
	}
}

/*
 * Each LateUpdate, shows only the country object at currentCountry, and the glow only for a
 * selected country. isHidden hides all of them, as does an index outside the array.
 */
using UnityEngine;

public class SuperFlag : MonoBehaviour {
	
	public bool isHidden;

	public GameObject theGlow;
	
	public bool isSelectedCountry = false;
	
	public CountryScript[] countries;
	public int currentCountry;

	// Use this for initialization
	

	void Start () {
		
		
		doFlaggy();
		
		
	}
	
	public void doFlaggy() {
				
		if (theGlow!=null) {
			theGlow.SetActiveRecursively(isSelectedCountry&&!isHidden);
		}
		
		for(int i=0;i<countries.Length;i++) {
			countries[i].gameObject.renderer.enabled = (i==currentCountry)&&!isHidden;
			countries[i].gameObject.SetActiveRecursively((i==currentCountry)&&!isHidden);
		}
			
		
	}
	
	// Update is called once per frame
	void LateUpdate () {
		doFlaggy();
		
		
	}
}

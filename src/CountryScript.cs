using UnityEngine;

/// <summary>
/// Per-country settings; the int fields are plain values set in the inspector.
/// </summary>
public class CountryScript : MonoBehaviour {

	public string countryName;
	
	//setting the blanning for each country.
	public  int body;
	public  int hjelm;
	public  int briller;
	public 	int face;
	public 	int hand;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

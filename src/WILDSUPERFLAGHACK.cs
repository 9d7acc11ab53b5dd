using UnityEngine;

/// <summary>
/// Holds a list reference only; every callback here is empty.
/// </summary>
public class WILDSUPERFLAGHACK : MonoBehaviour {
	
	
	public UIScrollList damnFlags;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnPreRender() {
		
	}
}

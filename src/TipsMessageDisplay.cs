using UnityEngine;

/// <summary>
/// Component whose Start and Update do nothing.
/// </summary>
public class TipsMessageDisplay : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}

using UnityEngine;

/// <summary>
/// Holds target transforms; SwoshGUI moves toward posTarget when selected.
/// </summary>
public class SwoshGUIScene : MonoBehaviour {
	
	public Transform posTarget;
	public Transform lookTarget;

	void Start () {
	
	}
	
	
	void Update () {
	
	}
}

using UnityEngine;

/// <summary>
/// Shows the on or off dot, or neither when bothOff is set; applied each frame.
/// </summary>
public class SmallOnOffDot : MonoBehaviour {
	
	public bool bothOff;
	public bool onDot;
	public GameObject onDotObj;
	public GameObject offDotObj;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if (bothOff) {
			onDotObj.SetActiveRecursively(false);
			offDotObj.SetActiveRecursively(false);
		}else{
			onDotObj.SetActiveRecursively(onDot);
			offDotObj.SetActiveRecursively(!onDot);
		}
		
	}
}

/*
 * Moves and turns this object toward the posTarget of the current scene. The arrow keys change
 * scene: Right wraps past the end to 0 and Left stops at 0. FixedUpdate covers the fraction
 * swooshSpeed of the remaining gap each physics step, so the motion slows as it nears the target.
 */
using UnityEngine;

public class SwoshGUI : MonoBehaviour {
	
	public SwoshGUIScene[] scenes;
	
	private int currScene = 0;
	
	public float swooshSpeed;
	
	// Use this for initialization
	void Start () {
	
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.RightArrow)) {
			currScene+=1;
			if (currScene>=scenes.Length)
			{
				currScene=0;
			}
		}
		
		if(Input.GetKeyDown(KeyCode.LeftArrow)) {
			currScene-=1;
			if (currScene<0)
			{
				currScene=0;
			}
		}
		
	}
	
	void FixedUpdate() {
		transform.position = Vector3.Slerp(transform.position, scenes[currScene].posTarget.position, swooshSpeed);


		transform.rotation = Quaternion.Slerp(transform.rotation, scenes[currScene].posTarget.rotation, swooshSpeed);
	}
	

	
}

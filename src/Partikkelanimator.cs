/*
 * Each physics step sets the attached particle emitter's world velocity to the current horizontal
 * wind.
 */
using UnityEngine;

public class Partikkelanimator : MonoBehaviour
{
	
	void Start()
	{
		
	}
	
	void FixedUpdate()
	{
		particleEmitter.worldVelocity=new Vector3(WindMaker.Wind(),0,0);
	}
}

/*
 * A MonoBehaviour holding a VikersundBakkekurve reference, whose Start does nothing.
 */
using UnityEngine;

public class DummyHillBuilder : MonoBehaviour 
{
	private VikersundBakkekurve vb;

	private void Start() { }
}

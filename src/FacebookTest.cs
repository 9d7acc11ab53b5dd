/*
 * Declares an empty MonoBehaviour component with no fields, methods or behaviour.
 */
using UnityEngine;
	using Executors;

public class FacebookTest : MonoBehaviour {
		
}

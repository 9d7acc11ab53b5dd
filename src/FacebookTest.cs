using UnityEngine;
	using Executors;
#pragma warning disable 219, 162

/// <summary>
/// Holds no members, so it adds no behaviour.
/// </summary>
public class FacebookTest : MonoBehaviour {
		
}
#pragma warning restore 219, 162

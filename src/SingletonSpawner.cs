using UnityEngine;

/// <summary>
/// Base for components that need one shared copy of a prefab; the copy keeps itself alive across
/// scene loads, so later spawns reuse it.
/// </summary>
public class SingletonSpawner : MonoBehaviour {

	public GameObject singletonPrefab;

	private static GameObject spawned;

	public void spawn() {
		if (spawned == null) {
			spawned = Instantiate(singletonPrefab) as GameObject;
		}
	}
}

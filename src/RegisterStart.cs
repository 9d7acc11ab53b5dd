using UnityEngine;
using System.Collections;

/// <summary>
/// The net setting and the calls to the score server; every member is static.
/// </summary>
public class RegisterStart {

	/// <summary>Set before going back to the menu: the menu then opens on the high-score list.</summary>
	public static bool showHighScore = false;
	public static bool doneNetReg = false;
	/// <summary>Base address of the score server.</summary>
	public static string serverUrl = "http://127.0.0.1:8080";

	// A missing "net" preference counts as on.
	public static bool getAppNetEnable() {
		return PlayerPrefs.GetInt("net", 1) != 0;
	}

	public static void setAppNetEnable(bool enable) {
		PlayerPrefs.SetInt("net", enable ? 1 : 0);
	}

	public static bool isInternetEnabled() {
		return getAppNetEnable();
	}

	public static IEnumerator netReg() {
		return send("/register", true);
	}

	public static IEnumerator logFirstRoundJumpEvent(bool easyMode) {
		return send("/event?name=first_round_jump&mode=" + (easyMode ? "easy" : "normal"), false);
	}

	public static IEnumerator saveScore(string query) {
		return send("/score?" + query, false);
	}

	// Does nothing with the net off; a registration that succeeds sets doneNetReg.
	private static IEnumerator send(string path, bool isRegistration) {
		if (!isInternetEnabled()) {
			yield break;
		}
		WWW web = new WWW(serverUrl + path);
		yield return web;
		if (web.error != null) {
			Debug.Log("RegisterStart " + path + " failed: " + web.error);
		} else if (isRegistration) {
			doneNetReg = true;
		}
	}
}

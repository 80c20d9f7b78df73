/*
 * Logs a fixed screen name to the assigned analytics tracker when the scene starts. The call is
 * skipped if no tracker is set.
 */
using UnityEngine;

public class GoogleAnalyticsGame : MonoBehaviour {
	public GoogleAnalyticsV3 MyAnalytics;
	
	// Use this for initialization
	void Start () {
		if (MyAnalytics != null) {
			MyAnalytics.LogScreen("Rozpoczęto rozgrywkę (Bow Mastery)");
		}
	}
}

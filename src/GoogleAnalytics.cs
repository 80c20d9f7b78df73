/*
 * Logs a fixed screen name to the assigned analytics tracker once at start. Nothing is logged when
 * no tracker is assigned.
 */
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour {
	public GoogleAnalyticsV3 MyAnalytics;
	
	// Use this for initialization
	void Start () {
		if (MyAnalytics != null) {
			MyAnalytics.LogScreen("Urochomiono aplikację Bow Mastery");
		}
	}
}

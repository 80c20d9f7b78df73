// Stand-in for the analytics plug-in's tracker, which cannot be had here: it prints each screen it logs
// instead of sending it.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public void LogScreen(string title) {
		print("Analytics screen: " + title);
	}
}

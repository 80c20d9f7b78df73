/*
 * Locks the screen to landscape-left on start by turning off both portrait autorotations and
 * setting the orientation directly.
 */
using UnityEngine;

public class AutoRotationDisabler : MonoBehaviour {

	void Start () {
		DisableAutoRotation();
	}
	
	public void DisableAutoRotation() {
		Screen.autorotateToPortrait = false;
	  	Screen.autorotateToPortraitUpsideDown = false;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}
}

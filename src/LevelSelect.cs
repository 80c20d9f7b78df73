/*
 * Stage-select screen. Saved player stats are loaded in Awake, so the stage quads can read them in
 * their Start. The header and back labels are drawn on a 480 by 320 virtual canvas and fade with
 * the shared scene fade.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour {
	public GUIStyle customGUI;
	public GameObject music;
	
	void Awake () {
		_PlayerStats.Load();
	}
	
	void Update () {
		// Removes the menu music once, when the fade-out is three quarters done.
		if ( (music != null) && (LoadNextScene.textAlpha <= 0.25f) && LoadNextScene.loading ){
			Destroy (music.gameObject);
		}
	}
	
	void OnGUI () {
		// Scales the 480 by 320 layout to the real screen. For example, on 960 by 640 every GUI
		// unit becomes 2 pixels.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width/480f, Screen.height/320f, 1f));
		GUI.color = new Color (1f, 1f, 1f, LoadNextScene.textAlpha);
		GUI.Label(new Rect (0f, 10f, 480f, 40f), "STAGE SELECT", customGUI);
		GUI.Label(new Rect (0f, 280f, 480f, 40f), "BACK TO TITLE", customGUI);
	}
}

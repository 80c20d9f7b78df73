/*
 * One stage tile on the select screen. Its stage index comes from the GameObject name, and the
 * same name is used as the scene to load. Start reads _PlayerStats to pick a medal material, lock
 * the tile when the previous stage has not been played, and format a six-digit best score. OnGUI
 * draws that score, "Locked" or dashes under the tile, and a tap stores the stage and starts the
 * fade.
 */
using UnityEngine;

public class LevelSelectQuad : MonoBehaviour {
	public GUIStyle smallGUI;
	public AudioClip sound;
	public Material[] medals;
	public Material locked;
	public GameObject medal;
	
	private Transform myTransform;
	private string thisScene;
	private string showScore;
	private int thisStage;
	private Vector3 myPosition;
	private int off;
	
	void Start () {
		// The label sits one seventh of the screen height below the tile's screen point.
		off = Screen.height/7;
		myTransform = transform;
		thisScene = gameObject.name;
		// Characters 5 and 6 of the name hold a 1-based stage number. For example, a name like
		// Stage07 gives 07, so thisStage is 6.
		thisStage = int.Parse(thisScene.Substring(5, 2))-1;
		myPosition = Camera.main.WorldToScreenPoint(myTransform.position);
		showScore = _PlayerStats.highScore[thisStage].ToString();
		// Pads the score with leading zeros to six digits, so 4521 shows as 004521. Longer scores
		// are left as they are.
		while (showScore.Length < 6) {
			showScore = "0"+showScore;
		}
		// Both checks are strict. A best score exactly equal to goldScore gets medals[1], and one
		// equal to silverScore gets medals[2].
		if (_PlayerStats.highScore[thisStage] > _PlayerStats.goldScore) {
			medal.transform.GetComponent<Renderer>().material = medals[0];
		} else if (_PlayerStats.highScore[thisStage] > _PlayerStats.silverScore) {
			medal.transform.GetComponent<Renderer>().material = medals[1];
		} else { medal.transform.GetComponent<Renderer>().material = medals[2]; }
		
		// Stage 0 is always open. Any later stage shows the locked material and cannot be tapped
		// (its collider is off) until the stage before it has been played. A stage's medal stays
		// hidden until that stage itself has been played.
		if (thisStage == 0) {
			if (_PlayerStats.hasPlayed[0] == 0) {
				medal.SetActive(false);
			}
		} else {
			if (_PlayerStats.hasPlayed[thisStage-1] == 0) {
				myTransform.GetComponent<Renderer>().material = locked;
				GetComponent<Collider>().enabled = false;
			}
			if (_PlayerStats.hasPlayed[thisStage] == 0) {
				medal.SetActive(false);
			}
		}
	}
	
	void OnMouseDown () {
		// Taps are ignored during a running fade, so only the first chosen stage is queued.
		if (LoadNextScene.loading) { return; }
		// levelPlaying is set before the fade starts, so the next scene can read which stage was
		// picked. Turning the collider off blocks repeat taps.
		_PlayerStats.levelPlaying = thisStage;
		LoadNextScene.Load(thisScene);
		GetComponent<Collider>().enabled = false;
		GetComponent<AudioSource>().PlayOneShot(sound);
	}
	
	void OnGUI () {
		// The score text uses the same thresholds as the medal: yellow above gold, grey above
		// silver, brown otherwise. All of it fades with textAlpha.
		if (_PlayerStats.hasPlayed[thisStage] == 1) {
			if (_PlayerStats.highScore[thisStage] > _PlayerStats.goldScore) {
				GUI.color = new Color (1f, 1f, 0f, LoadNextScene.textAlpha);
			} else if (_PlayerStats.highScore[thisStage] > _PlayerStats.silverScore) {
				GUI.color = new Color (0.4f, 0.4f, 0.4f, LoadNextScene.textAlpha);
			} else {
				GUI.color = new Color (0.6f, 0.4f, 0.2f, LoadNextScene.textAlpha);
			}
			GUI.Label(new Rect (myPosition.x-100f, Screen.height-(myPosition.y-off), 200f, 40f), showScore, smallGUI);
		} else {
			GUI.color = new Color (1f, 1f, 1f, LoadNextScene.textAlpha);
			if ( (thisStage > 0) && (_PlayerStats.hasPlayed[thisStage-1] == 0) ) {
				GUI.Label(new Rect (myPosition.x-100f, Screen.height-(myPosition.y-off), 200f, 40f), "Locked", smallGUI);
			} else {
				GUI.Label(new Rect (myPosition.x-100f, Screen.height-(myPosition.y-off), 200f, 40f), "------", smallGUI);
			}
		}
	}
}

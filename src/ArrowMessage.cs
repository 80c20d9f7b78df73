/*
 * Shows a floating text label for a world point. The point is turned into screen space once in
 * Start, then the label drifts up 10 pixels per second. It fades out over about two thirds of a
 * second and then destroys its own GameObject.
 */
using UnityEngine;

public class ArrowMessage : MonoBehaviour {
	[HideInInspector] public string message;
	public GUIStyle customGUI;
	private Transform myTransform;
	private Vector3 myPosition;
	
	private float myAlpha;
	
	void Start () {
		myTransform = transform;
		myPosition = Camera.main.WorldToScreenPoint(myTransform.position);
		myAlpha = 1f;
	}
	
	void Update () {
		myPosition += Vector3.up * Time.deltaTime * 10f;
		if (myAlpha > 0f) {
			myAlpha -= Time.deltaTime * 1.5f;
		} else {
			Destroy(gameObject);
		}
	}
	
	void OnGUI () {
		GUI.color = new Color (1f, 1f, 1f, LoadNextScene.textAlpha * myAlpha);
		// GUI rectangles measure y from the top of the screen, so the screen y is flipped with
		// Screen.height. The 200-pixel-wide box is centred on the point's x.
		GUI.Label(new Rect (myPosition.x-100f, Screen.height-(myPosition.y+20f), 200f, 40f), message, customGUI);
	}
}

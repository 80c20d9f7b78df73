/*
 * Handles scene fades through static state that every other script shares. currentAlpha starts
 * opaque and fades out at 0.5 per second, so it takes two seconds. Load sets the target scene and
 * reverses the fade, and the scene loads once the overlay is fully opaque again. textAlpha and the
 * master audio volume both follow the inverse of the overlay. A separate dark quad fades up to 0.7
 * while showingStats is set.
 */
using UnityEngine;

public class LoadNextScene : MonoBehaviour {
	public static string nextScene;
	public static bool loading;
	public static bool showingStats;
	public static float textAlpha;
	
	public Renderer darkQuad;
	
	private float currentAlpha;
	private float darkAlpha;
	private Material myMaterial;
	
	void Start () {
		currentAlpha = 1f;
		myMaterial = GetComponent<Renderer>().material;
		// The statics carry over between scenes, so each new scene clears the loading and stats
		// flags here.
		loading = false;
		showingStats = false;
	}
	
	void Update () {
		// Sound fades with the picture: volume is 0 when the overlay is opaque and 1 when it is
		// clear.
		AudioListener.volume = 1f-currentAlpha;
		if (!loading) {
			if (currentAlpha > 0f) {
				currentAlpha -= Time.deltaTime * 0.5f;
			}
		} else {
			if (currentAlpha < 1f) {
				currentAlpha += Time.deltaTime * 0.5f;
			} else {
				// Load only takes effect after the fade back to opaque, about two seconds after a
				// fully faded-in scene.
				Application.LoadLevel(nextScene);
			}
		}
		
		if (showingStats) {
			if (darkAlpha < 0.7f) {
				darkAlpha += Time.deltaTime * 0.5f;
			}
		} else {
			if (darkAlpha > 0f) {
				darkAlpha -= Time.deltaTime * 0.5f;
			}
		}
		
		// GUI text uses textAlpha, so labels fade in as the overlay clears. For example, overlay
		// 0.25 gives text alpha 0.75.
		textAlpha = 1f-currentAlpha;
		myMaterial.color = new Color (1f, 1f, 1f, currentAlpha);
		darkQuad.material.color = new Color (1f, 1f, 1f, darkAlpha);
	}
	
	public static void Load(string scene) {
		nextScene = scene;
		loading = true;
	}
}

/*
 * A tap starts the fade to the LevelSelect scene with a click sound. Taps are ignored while a fade
 * is already under way.
 */
using UnityEngine;

public class OK : MonoBehaviour {
	public AudioClip menuSound;
	
	void OnMouseDown () {
		if (LoadNextScene.loading) { return; }
		LoadNextScene.Load("LevelSelect");
		GetComponent<AudioSource>().PlayOneShot(menuSound);
	}
}

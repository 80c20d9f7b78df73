/*
 * A tap starts the fade to the Title scene and plays a click. Taps are ignored while a fade is
 * already running.
 */
using UnityEngine;

public class BackToTitle : MonoBehaviour {
	public AudioClip menuSound;
	
	void OnMouseDown () {
		if (LoadNextScene.loading) { return; }
		LoadNextScene.Load("Title");
		GetComponent<AudioSource>().PlayOneShot(menuSound);
	}
}

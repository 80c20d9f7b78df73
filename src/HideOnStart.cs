/*
 * Turns off the renderer at start, so the object is invisible but its other components keep
 * running.
 */
using UnityEngine;

public class HideOnStart : MonoBehaviour {
	void Start () {
		transform.GetComponent<Renderer>().enabled = false;
	}
}

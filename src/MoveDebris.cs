/*
 * Moves the object along its own +x axis at half a unit per second. It is destroyed once its world
 * x passes 15.
 */
using UnityEngine;

public class MoveDebris : MonoBehaviour {
	private Transform myTransform;
	
	void Start () {
		myTransform = transform;
	}
	
	void Update () {
		myTransform.Translate(-Vector3.left * Time.deltaTime * 0.5f);
		if (myTransform.position.x > 15f) {
			Destroy(gameObject);
		}
	}
}

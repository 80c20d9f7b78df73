/*
 * Destroys the GameObject of any collider that enters this trigger volume.
 */
using UnityEngine;

public class DeleteAll : MonoBehaviour {
	void OnTriggerEnter (Collider col) {
		Destroy (col.gameObject);
	}
}

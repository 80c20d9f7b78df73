/*
 * Objects spawned after the first second get a random spin. The int overload gives -2 to 1 per
 * axis. Objects already present at scene start get no torque.
 */
using UnityEngine;

public class Leaf : MonoBehaviour {
	void Start () {
		if (Time.time > 1f) {
			GetComponent<Rigidbody>().AddTorque(new Vector3(Random.Range(-2, 2), Random.Range(-2, 2), Random.Range(-2, 2)));
		}
	}
}

/*
 * Water ring effect. Over one second its scale grows from 0 to 2.5 while its colour alpha falls
 * from 1 to 0, and then it destroys itself. For example, at 0.4 seconds the size is 1 and alpha is
 * 0.6.
 */
using UnityEngine;

public class Ripple : MonoBehaviour {
	private Transform myTransform;
	private float scale;
	
	void Start () {
		myTransform = transform;
		myTransform.localScale = Vector3.zero;
		// A fixed orientation is applied, whatever rotation the ring was spawned with.
		myTransform.eulerAngles = new Vector3(270f, 180f, 180f);
	}
	
	void Update () {
		if (scale < 1f) {
			scale += Time.deltaTime * 1f;
			myTransform.localScale = new Vector3(scale, scale, scale)*2.5f;
			GetComponent<Renderer>().material.SetColor("_Color", new Color (1f, 1f, 1f, 1f-scale));
		} else {
			Destroy(gameObject);
		}
	}
}

using UnityEngine;

public class TargetMove : MonoBehaviour {
	public enum TargetType { board, frog, apple, balloon }
	
	public TargetType type;
	public int life = 1;
	public float patience = 6f;
	public float speed = 1f;
	[HideInInspector] public bool wasDestroyed;
	
	private Transform myTransform;
	
	void Start () {
		myTransform = transform;
	}
	
	/// <summary>
	/// Drifts sideways while it lives. Patience runs down either way, and once it is spent the target
	/// leaves.
	/// </summary>
	void Update () {
		if (!wasDestroyed) {
			myTransform.Translate(-Vector3.left * Time.deltaTime * speed);
		}
		patience -= Time.deltaTime;
		if (patience <= 0f) {
			Destroy(gameObject);
		}
	}
}

/*
 * Shows one life heart. Each frame it compares SpawnTargets.lives with its index. With 2 lives,
 * hearts with index 1 and 2 are full with their effect on, and index 3 is empty with its effect
 * off.
 */
using UnityEngine;

public class Heart : MonoBehaviour {
	public int index;
	public Material fullHeart;
	public Material emptyHeart;
	public GameObject effect;
	private Renderer myRenderer;
	
	void Start () {
		myRenderer = transform.GetComponent<Renderer>();
	}
	
	void Update () {
		if (SpawnTargets.lives < index) {
			myRenderer.material = emptyHeart;
			effect.SetActive(false);
		} else {
			myRenderer.material = fullHeart;
			effect.SetActive(true);
		}
	}
}

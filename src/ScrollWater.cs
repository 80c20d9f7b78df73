/*
 * Scrolls the main texture offset at -0.1 per second along u. It uses this renderer's own material
 * instance, so renderers sharing the asset are not affected.
 */
using UnityEngine;

public class ScrollWater : MonoBehaviour {
	private Material myMaterial;
	private float off;
	
	void Start () {
		myMaterial = transform.GetComponent<Renderer>().material;
	}
	
	void Update () {
		off -= Time.deltaTime * 0.1f;
		myMaterial.mainTextureOffset = new Vector2 (off, 0f);
	}
}

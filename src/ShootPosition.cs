/*
 * Turns a click or tap into a shot. It raycasts up to 5 units against layer 10 only. On a hit it
 * stores the hit point in the grid script and sends Shoot to the collider that was hit. A mouse
 * click is checked first, then each touch that began this frame, and handling stops after the
 * first hit, so at most one shot is sent per frame.
 */
using UnityEngine;

public class ShootPosition : MonoBehaviour {
	public ShootAtGrid gridScript;
	private RaycastHit hit;
	private Ray ray;
	private Camera cam;
	private int cnt;
	private LayerMask layerMask;
	
	void Start () {
		cam = Camera.main;
		// The bit mask 1 << 10 limits raycasts to layer 10.
		layerMask = 1 << 10;
	}
	
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			ray = cam.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 5f, layerMask)) {
				if (gridScript) {
					// newPosition must be written before SendMessage, because Shoot reads it
					// straight away to aim.
					gridScript.newPosition = hit.point;
				}
				hit.collider.SendMessage("Shoot");
				return;
			}
		}
		
		// Only touches in the Began phase count. A touch held over several frames does not fire
		// again.
		for ( cnt = 0; cnt < Input.touchCount; cnt++ ) {
			if ( Input.GetTouch(cnt).phase == TouchPhase.Began ) {
				ray = cam.ScreenPointToRay(Input.GetTouch(cnt).position);
				if (Physics.Raycast(ray, out hit, 5f, layerMask)) {
					if (gridScript) {
						gridScript.newPosition = hit.point;
					}
					hit.collider.SendMessage("Shoot");
					return;
				}
			}
		}
	}
}

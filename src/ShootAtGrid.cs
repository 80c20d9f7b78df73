/*
 * Fires an arrow when ShootPosition sends the Shoot message, after it has written the tapped grid
 * point into newPosition. Each shot is refused during game over or while shootDelay is still
 * positive. Otherwise it starts the one-second delay, counts the shot and spawns the arrow prefab
 * for the current arrowLevel at a fixed launch point. It aims the arrow, then launches it with
 * force and a small spin.
 */
using UnityEngine;

public class ShootAtGrid : MonoBehaviour {
	[HideInInspector] public Vector3 newPosition;
	
	public GameObject[] arrows;
	public AudioClip[] shootSound;
	
	private GameObject newArrow;
	private Vector3 startPos;
	private int shootSounds;
	
	private ArrowSpin arrowScript;
	
	void Start () {
		startPos = new Vector3 (0f, 1f, -10f);
		shootSounds = shootSound.Length;
	}
	
	void Shoot() {
		if ( (SpawnTargets.gameOver) || (SpawnTargets.shootDelay > 0f) ) { return; }
		// Setting shootDelay here is what blocks a second shot until the delay drops to 0 or
		// below.
		SpawnTargets.shootDelay = 1f;
		SpawnTargets.shots += 1;
		GetComponent<AudioSource>().PlayOneShot(shootSound[Random.Range(0, shootSounds)]);
		newArrow = Instantiate(arrows[_PlayerStats.arrowLevel], startPos, Quaternion.identity) as GameObject;
		arrowScript = newArrow.GetComponent<ArrowSpin>();
		if (_PlayerStats.upgraded == 1) {
			// Upgraded aim shifts the target along +x by 30% of its x, so x 2 aims at 2.6. Without
			// the upgrade the shift is a random 25% to 35%. Pitch also gets -1, 0 or +1 extra
			// degrees on top of the arrow's own angle.
			newArrow.transform.LookAt(newPosition + -Vector3.left*(newPosition.x*0.3f));
			newArrow.transform.Rotate(new Vector3(arrowScript.angle, 0f, 0f));
		} else {
			newArrow.transform.LookAt(newPosition + -Vector3.left*(newPosition.x*Random.Range(0.25f, 0.35f)));
			newArrow.transform.Rotate(new Vector3(arrowScript.angle+Random.Range(-1, 2), 0f, 0f));
		}
		// Launch force acts along the arrow's local up axis and equals the prefab's power times
		// bowPower.
		newArrow.GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * arrowScript.power*_PlayerStats.bowPower);
		newArrow.GetComponent<Rigidbody>().AddTorque(-Vector3.left);
	}
}

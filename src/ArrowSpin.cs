/*
 * Runs one fired arrow from launch to rest. In Start it gets a random yaw and spin, plus a shadow
 * that follows it on the ground at y 0.5. Solid collisions go to OnCollisionEnter and trigger
 * volumes go to OnTriggerEnter. Both decide between a hit, a harmless pass, a miss or sticking,
 * and they update the shared counters on SpawnTargets. Damage applies the hit to a TargetMove, and
 * Stick or Connect attach the arrow or the struck object. The stuck and missed flags make sure
 * each arrow is scored or penalised at most once.
 */
using UnityEngine;

public class ArrowSpin : MonoBehaviour {
	public GameObject shadowPrefab;
	public GameObject messagePrefab;
	public GameObject ripplePrefab;
	
	public int power;
	public int angle;
	public int damage;
	
	private Transform myTransform;
	private Transform myShadow;
	private GameObject newShadow;
	private GameObject newMessage;
	private float turnSpeed;
	private bool stuck;
	private bool noPenalty;
	
	private bool skipHit;
	private bool missed;
	private bool removedShadow;
	
	private int randomSound;
	
	private TargetMove targetScript;
	private SpawnTargets mainScript;
	private ArrowMessage messageScript;
	
	void Start () {
		myTransform = transform;
		mainScript = Camera.main.GetComponent<SpawnTargets>();
		myTransform.Rotate(Vector3.up * Random.Range(0, 360));
		
		newShadow = Instantiate(shadowPrefab) as GameObject;
		myShadow = newShadow.transform;
		myShadow.localScale = new Vector3(0.2f, 1f, 1f);
		myShadow.position = new Vector3(myTransform.position.x, 0.5f, myTransform.position.z);
		myShadow.parent = myTransform;
		
		// The int overload gives a whole number from -3 to 3. A value of 0 gives an arrow that
		// does not spin.
		turnSpeed = Random.Range(-3, 4);
	}
	
	// Rotates Arrow and controls shadow
	void Update () {
		// Spin is 200 degrees per second times turnSpeed, so turnSpeed -3 turns the arrow 600
		// degrees per second the other way. Once the arrow reaches y 0 or below, the shadow is
		// destroyed for good.
		if ( (!stuck) && (!missed) ) {
			myTransform.Rotate(Vector3.up * Time.deltaTime * 200f * turnSpeed);
			if (!removedShadow) {
				if (myTransform.position.y > 0f) {
					myShadow.position = new Vector3(myTransform.position.x, 0.5f, myTransform.position.z);
				} else {
					Destroy(myShadow.gameObject);
					removedShadow = true;
				}
			}
		}
	}
	
	// Controls collision that occurs without trigger
	void OnCollisionEnter (Collision col) {
		// Any solid contact ends the flight as a miss. A NoStick surface only plays a bounce,
		// while any other surface also pins the arrow in place. In both cases a life is lost the
		// first time.
		if (stuck) { return; }
		if (col.transform.tag != "NoStick") {
			Stick (col.transform);
		} else {
			randomSound = Random.Range(0, mainScript.bounceSounds);
			GetComponent<AudioSource>().PlayOneShot(mainScript.bounceSound[randomSound]);
		}
		if (!missed) {
			missed = true;
			SpawnTargets.lostLife = true;
			CreateMessage("Missed!");
		}
	}
	
	// Controls collision that occurs with trigger
	void OnTriggerEnter (Collider col) {
		// Apples and balloons keep the collider on, so the arrow can fly through them and still
		// hit something else. Every other trigger switches it off so no further contacts are
		// reported.
		if ( (col.tag != "Apple") && (col.tag != "Balloon") ) { GetComponent<Collider>().enabled = false; }
		skipHit = false;
		noPenalty = false;
		
		// A stuck or missed arrow only reacts to DeleteAll, which removes it.
		if ( (stuck) || (missed) ) {
			if (col.tag == "DeleteAll") { Destroy (gameObject); }
			return;
		}
			
		switch(col.tag) {
			// Water and DeleteAll end the flight as a miss and set lostLife. Foliage only plays a
			// sound, gives no score and does not stick.
			case "Water":
				if (!missed) {
					randomSound = Random.Range(0, mainScript.splashSounds);
					GetComponent<AudioSource>().PlayOneShot(mainScript.splashSound[randomSound]);
					skipHit = true;
					noPenalty = true;
					missed = true;
					SpawnTargets.lostLife = true;
					Instantiate(ripplePrefab, new Vector3(myTransform.position.x, 0.1f, myTransform.position.z), Quaternion.identity);
					CreateMessage("Missed!");
			  	}
				break;
			case "DeleteAll":
				if (!missed) {
					skipHit = true;
					missed = true;
					SpawnTargets.lostLife = true;
					CreateMessage("Missed!");
			  	}
				break;
			case "Foliage":
				randomSound = Random.Range(0, mainScript.foliageSounds);
				GetComponent<AudioSource>().PlayOneShot(mainScript.foliageSound[randomSound]);
				noPenalty = true;
				skipHit = true;
				break;
			// Balloons and apples are killed in one hit. noPenalty stops the arrow from sticking
			// to them.
			case "Balloon":
				randomSound = Random.Range(0, mainScript.popSounds);
				GetComponent<AudioSource>().PlayOneShot(mainScript.popSound[randomSound]);
				noPenalty = true;
				Damage(col.transform, true);
				CreateMessage("Hit!");
				break;
			case "Apple":
				Connect(col.transform);
				noPenalty = true;
				Damage(col.transform, true);
				CreateMessage("Hit!");
				break;
			case "Bull":
				Damage(col.transform.parent.transform.parent);
				SpawnTargets.bull += 1;
				CreateMessage("Bull's Eye!");
				break;
			case "Target":
				Damage(col.transform.parent.transform.parent);
				CreateMessage("Hit!");
				break;
			default:
				break;
		}
		
		// Score is scaled by the current chain. For example, with chain 3 a Bull adds 150 and any
		// other scoring hit adds 30.
		if (missed) { return; }
		if (!skipHit) {
			SpawnTargets.hits += 1;
			if (col.tag == "Bull") {
				SpawnTargets.score += SpawnTargets.chain * 50;
			} else {
				SpawnTargets.score += SpawnTargets.chain * 10;
			}
		}
		// Setting missed here only blocks further triggers after an apple or balloon. It does not
		// set lostLife.
		if ( (col.tag == "Apple") || (col.tag == "Balloon") ) {
			missed = true;
		}
		// Bull and Target colliders sit under their target's hierarchy, so the arrow is parented
		// to the collider's parent.
		if (!noPenalty) {
			Stick(col.transform.parent.transform);
		}
	}
	
	void CreateMessage (string text) {
		newMessage = Instantiate(messagePrefab, myTransform.position, Quaternion.identity) as GameObject;
		messageScript = newMessage.GetComponent<ArrowMessage>();
		messageScript.message = text;
	}
	
	/// <summary>
	/// The TargetMove is looked up on the hit transform first, then on its grandparent. A target
	/// whose life is already 0 or less is ignored, so a kill is counted only once. On a kill, a
	/// frog keeps a tenth of its patience while other types drop to 0, and kills, chain and
	/// gameSpeed (+0.2) all go up.
	/// </summary>
	void Damage (Transform hit, bool oneHitKill = false) {
		targetScript = hit.GetComponent<TargetMove>();
		if (!targetScript) {
			targetScript = hit.parent.transform.parent.GetComponent<TargetMove>();
		}
		if ( targetScript.life <= 0 ) { return; }
		if (oneHitKill) { targetScript.life = 0; } else { targetScript.life -= damage; }
		if (targetScript.life <= 0) {
			if (targetScript.type == TargetMove.TargetType.frog) {
				targetScript.patience *= 0.1f;
			} else {
				targetScript.patience = 0f;
			}
			targetScript.wasDestroyed = true;
			SpawnTargets.kills += 1;
			SpawnTargets.chain += 1;
			SpawnTargets.gameSpeed += 0.2f;
		}
	}
	
	void Connect (Transform stickTo) {
		// The struck object becomes a child of the arrow and loses its collider, so it is carried
		// along and cannot be hit again.
		stickTo.parent = myTransform;
		Destroy(stickTo.GetComponent<Collider>());
		randomSound = Random.Range(0, mainScript.stickSounds);
		GetComponent<AudioSource>().PlayOneShot(mainScript.stickSound[randomSound]);
	}
	
	void Stick (Transform stickTo) {
		// When levelPlaying is 5, the shadow is removed as soon as the arrow sticks.
		if (_PlayerStats.levelPlaying == 5) {
			Destroy(myShadow.gameObject);
			removedShadow = true;
		}
		stuck = true;
		myTransform.parent = stickTo;
		if (!removedShadow) {
			myShadow.parent = myTransform;
		}
		randomSound = Random.Range(0, mainScript.impactSounds);
		GetComponent<AudioSource>().PlayOneShot(mainScript.impactSound[randomSound]);
		// Removing the first child, the collider and the rigidbody leaves the arrow fixed to its
		// new parent, with no physics and no more contacts.
		Destroy(myTransform.GetChild(0).gameObject);
		Destroy(GetComponent<Collider>());
		Destroy(GetComponent<Rigidbody>());
	}
}

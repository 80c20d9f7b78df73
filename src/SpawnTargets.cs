/*
 * Round state lives in static fields, so other scripts can read and change it without holding a
 * reference. Start resets them, and Update drains the shot delay, turns a raised lostLife flag
 * into one life lost and spawns a random target whenever the spawn timer runs out. When lives
 * reach zero, Update records the stage in _PlayerStats, saves it and shows the OK button. OnGUI
 * then swaps the running score for the end-of-round stats.
 */
using UnityEngine;

/// <summary>
/// Runs a round on a stage: lives, score and the chain, the sound banks the arrows play from, and the
/// targets, which come faster as gameSpeed grows.
/// </summary>
public class SpawnTargets : MonoBehaviour {
	public static int lives;
	public static int score;
	public static int hits;
	public static int kills;
	public static int chain;
	public static int bull;
	public static int shots;
	public static float gameSpeed;
	public static float shootDelay;
	public static bool lostLife;
	public static bool gameOver;
	
	public GameObject[] targets;
	public GameObject okButton;
	public GUIStyle customGUI;
	public float spawnInterval = 2f;
	
	public AudioClip[] bounceSound;
	public AudioClip[] splashSound;
	public AudioClip[] foliageSound;
	public AudioClip[] popSound;
	public AudioClip[] stickSound;
	public AudioClip[] impactSound;
	[HideInInspector] public int bounceSounds;
	[HideInInspector] public int splashSounds;
	[HideInInspector] public int foliageSounds;
	[HideInInspector] public int popSounds;
	[HideInInspector] public int stickSounds;
	[HideInInspector] public int impactSounds;
	
	private float spawnTime;
	
	void Start () {
		lives = 3;
		score = 0;
		hits = 0;
		kills = 0;
		chain = 1;
		bull = 0;
		shots = 0;
		gameSpeed = 1f;
		shootDelay = 0f;
		lostLife = false;
		gameOver = false;
		// The first target comes one full interval after the round starts, not at once.
		spawnTime = spawnInterval;
		bounceSounds = bounceSound.Length;
		splashSounds = splashSound.Length;
		foliageSounds = foliageSound.Length;
		popSounds = popSound.Length;
		stickSounds = stickSound.Length;
		impactSounds = impactSound.Length;
	}
	
	void Update () {
		if (gameOver) { return; }
		if (shootDelay > 0f) {
			shootDelay -= Time.deltaTime;
			if (shootDelay < 0f) { shootDelay = 0f; }
		}
		// A miss costs one life and breaks the chain.
		if (lostLife) {
			lostLife = false;
			lives -= 1;
			chain = 1;
		}
		// gameSpeed scales how fast the timer drains: with spawnInterval 2 and gameSpeed 1, a
		// target comes every 60 frames of 1/30 s; with gameSpeed 2, every 30 frames.
		spawnTime -= Time.deltaTime * gameSpeed;
		if (spawnTime <= 0f) {
			spawnTime = spawnInterval;
			// The int Range excludes its upper end, so every index of targets can be picked; an
			// empty array would make this fail.
			Instantiate(targets[Random.Range(0, targets.Length)], new Vector3(Random.Range(-4f, 4f), 1f, Random.Range(0f, 8f)), Quaternion.identity);
		}
		if (lives <= 0) {
			// Setting gameOver makes Update return at its top from the next frame on, so the stats
			// are saved only once.
			gameOver = true;
			LoadNextScene.showingStats = true;
			_PlayerStats.hasPlayed[_PlayerStats.levelPlaying] = 1;
			if (score > _PlayerStats.highScore[_PlayerStats.levelPlaying]) {
				_PlayerStats.highScore[_PlayerStats.levelPlaying] = score;
			}
			_PlayerStats.Save();
			okButton.SetActive(true);
		}
	}
	
	void OnGUI () {
		// Labels are laid out for a 480 by 320 screen and stretched to the real size.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width/480f, Screen.height/320f, 1f));
		GUI.color = new Color (1f, 1f, 1f, LoadNextScene.textAlpha);
		if (!gameOver) {
			GUI.Label(new Rect (0f, 10f, 480f, 40f), "SCORE " + score, customGUI);
			return;
		}
		// Integer division rounds down, so 7 hits from 9 shots shows 77%; with no shots the
		// accuracy is 0 rather than a division by zero.
		string[] stats = { "SHOTS " + shots, "HITS " + hits, "ACCURACY " + (shots > 0 ? hits * 100 / shots : 0) + "%",
			"KILLS " + kills, "BULL'S-EYES " + bull, "SCORE " + score };
		for (int i = 0; i < stats.Length; i++) {
			GUI.Label(new Rect (0f, 40f + i * 35f, 480f, 40f), stats[i], customGUI);
		}
	}
}

// Builds each scene in code, as the engine would load it from its scene file. The art is blank: a material is
// only its name.
using System.Linq;
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Engine.Flush calls this through Engine.build after every root object not kept has been
	/// killed. Objects made here are live, so each component gets Awake at once and Start in the
	/// next Starts pass. Every scene gets the camera, Dark and Cover; any name other than Title or
	/// LevelSelect builds a stage.
	/// </summary>
	public static void Build (string scene) {
		var cam = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
		cam.transform.position = new Vector3(0f, 2f, -12f);
		var dark = new GameObject("Dark", typeof(Renderer));
		dark.GetComponent<Renderer>().material = Art("dark");
		var cover = Add<LoadNextScene>("Cover", typeof(Renderer));
		cover.GetComponent<Renderer>().material = Art("cover");
		cover.darkQuad = dark.GetComponent<Renderer>();
		if (scene == "Title") {
			Add<OK>("Start", typeof(Collider), typeof(AudioSource)).menuSound = Clip("menu");
			Add<GoogleAnalytics>("Analytics").MyAnalytics = Add<GoogleAnalyticsV3>("Tracker");
			Add<AutoRotationDisabler>("Device");
			Music();
			Add<Banner>("Banner").version = 1;
		} else if (scene == "LevelSelect") {
			Music();
			// Music() runs first, so its MyUnitySingleton component exists and has had Awake
			// called before Instance is read here.
			Add<LevelSelect>("LevelSelect").music = MyUnitySingleton.Instance.gameObject;
			for (int i = 1; i <= 6; i++) {
				var quad = Add<LevelSelectQuad>("Stage0" + i, typeof(Renderer), typeof(Collider), typeof(AudioSource));
				// The quads make a grid of three columns and two rows: i = 1 gives x = -3, y = 3;
				// i = 5 gives 4 % 3 = 1, so x = 0, y = 0.5; i = 6 gives x = 3, y = 0.5.
				quad.transform.position = new Vector3((i - 1) % 3 * 3f - 3f, i < 4 ? 3f : 0.5f, 0f);
				quad.GetComponent<Renderer>().material = Art("stage");
				quad.sound = Clip("select");
				quad.medals = new[] { Art("gold"), Art("silver"), Art("bronze") };
				quad.locked = Art("locked");
				quad.medal = Child("Medal", quad.transform, typeof(Renderer));
			}
			Add<BackToTitle>("Back", typeof(Collider), typeof(AudioSource)).menuSound = Clip("menu");
		} else {
			// The spawner goes on the camera, so it exists for as long as the stage does.
			Stage(cam.AddComponent<SpawnTargets>());
		}
	}
	
	/// <summary>
	/// Each Engine.Prefab object stays out of the scene and never runs; SpawnTargets and
	/// ShootAtGrid get live copies of it through Instantiate.
	/// </summary>
	static void Stage (SpawnTargets spawner) {
		spawner.bounceSound = Clips("bounce");
		spawner.splashSound = Clips("splash");
		spawner.foliageSound = Clips("foliage");
		spawner.popSound = Clips("pop");
		spawner.stickSound = Clips("stick");
		spawner.impactSound = Clips("impact");
		// SpawnTargets picks an index at random, so each of these four kinds is equally likely.
		spawner.targets = new[] {
			Target(TargetMove.TargetType.board, 2, "Target", "Bull"),
			Target(TargetMove.TargetType.frog, 1, "Target"),
			Target(TargetMove.TargetType.apple, 1),
			Target(TargetMove.TargetType.balloon, 1)
		};
		// Apple and balloon have no part colliders, so the tag goes on the target itself, which is
		// its own collider.
		spawner.targets[2].tag = "Apple";
		spawner.targets[3].tag = "Balloon";
		
		var arrow = Engine.Prefab("Arrow", typeof(ArrowSpin), typeof(Collider), typeof(Rigidbody), typeof(AudioSource));
		// Parented to the arrow prefab, the fletching is copied along with every arrow
		// instantiated.
		Engine.Prefab("Fletching").transform.parent = arrow.transform;
		var spin = arrow.GetComponent<ArrowSpin>();
		spin.power = 600;
		spin.angle = 80;
		spin.damage = 1;
		spin.shadowPrefab = Engine.Prefab("Shadow", typeof(Renderer));
		spin.shadowPrefab.GetComponent<Renderer>().material = Art("shadow");
		spin.messagePrefab = Engine.Prefab("Message", typeof(ArrowMessage));
		spin.ripplePrefab = Engine.Prefab("Ripple", typeof(Ripple), typeof(Renderer));
		spin.ripplePrefab.GetComponent<Renderer>().material = Art("ripple");
		
		// The aiming grid is a hidden wall on layer 10, 4 units in front of the camera.
		var grid = Add<ShootAtGrid>("Grid", typeof(Collider), typeof(AudioSource), typeof(Renderer), typeof(HideOnStart));
		grid.gameObject.layer = 10;
		grid.transform.position = new Vector3(0f, 2f, -8f);
		// Centred at (0, 2, -8), the box spans x from -4 to 4, y from -1 to 5 and z from -8.05 to
		// -7.95, which covers what the camera at (0, 2, -12) sees.
		grid.transform.localScale = new Vector3(8f, 6f, 0.1f);
		grid.arrows = new[] { arrow };
		grid.shootSound = Clips("shoot");
		Add<ShootPosition>("Aim").gridScript = grid;
		
		for (int i = 1; i <= 3; i++) {
			var heart = Add<Heart>("Heart" + i, typeof(Renderer));
			heart.index = i;
			heart.fullHeart = Art("full");
			heart.emptyHeart = Art("empty");
			// Each call to Art makes a new Material, so the hearts share names but not objects;
			// Host prints the renderer's material name.
			heart.GetComponent<Renderer>().material = heart.fullHeart;
			heart.effect = Child("Glow", heart.transform);
		}
		var water = Add<ScrollWater>("Water", typeof(Renderer), typeof(Collider));
		water.gameObject.tag = "Water";
		water.GetComponent<Renderer>().material = Art("water");
		Add<DeleteAll>("DeleteAll", typeof(Collider), typeof(Renderer), typeof(HideOnStart)).gameObject.tag = "DeleteAll";
		// Foliage and Rock carry no script; only their tags matter, which is how Host's hit and
		// bump commands find them.
		new GameObject("Foliage", typeof(Collider)) { tag = "Foliage" };
		new GameObject("Rock", typeof(Collider)) { tag = "NoStick" };
		Add<MoveDebris>("Debris").transform.position = new Vector3(-10f, 0f, 4f);
		Add<Leaf>("Leaf", typeof(Rigidbody));
		Add<GoogleAnalyticsGame>("Analytics").MyAnalytics = Add<GoogleAnalyticsV3>("Tracker");
		var ok = Add<OK>("OK", typeof(Collider), typeof(AudioSource));
		ok.menuSound = Clip("menu");
		// While inactive, the button is skipped by Engine's live list, so its Start runs only once
		// SpawnTargets shows it at game over.
		ok.gameObject.SetActive(false);
		spawner.okButton = ok.gameObject;
	}
	
	// The menu music, which MyUnitySingleton keeps across scenes.
	static void Music () {
		new GameObject("Music", typeof(MyUnitySingleton), typeof(AudioSource));
	}
	
	// A target prefab: colliders with the given tags sit two levels below its TargetMove, or, with none, the
	// target is its own collider.
	static GameObject Target (TargetMove.TargetType type, int life, params string[] parts) {
		// The prefab is named after the enum value, for example "board".
		var target = Engine.Prefab(type.ToString(), typeof(TargetMove));
		var move = target.GetComponent<TargetMove>();
		move.type = type;
		move.life = life;
		if (parts.Length == 0) {
			target.AddComponent<Collider>();
			return target;
		}
		// Parts hang from a Stand child, which puts their colliders two levels below the
		// TargetMove.
		var stand = Engine.Prefab("Stand");
		stand.transform.parent = target.transform;
		foreach (var tag in parts) {
			var part = Engine.Prefab(tag, typeof(Collider));
			part.tag = tag;
			part.transform.parent = stand.transform;
		}
		return target;
	}
	
	/// <summary>
	/// T is added first, so GetComponent&lt;T&gt; finds it. Each Awake runs inside the constructor,
	/// before the caller sets any fields, so values assigned after Add are visible in Start but not
	/// in Awake.
	/// </summary>
	static T Add<T> (string name, params System.Type[] others) where T : Component =>
		new GameObject(name, others.Prepend(typeof(T)).ToArray()).GetComponent<T>();
	
	static GameObject Child (string name, Transform parent, params System.Type[] components) {
		var child = new GameObject(name, components);
		child.transform.parent = parent;
		return child;
	}
	
	static Material Art (string name) => new Material { name = name };
	static AudioClip Clip (string name) => new AudioClip { name = name };
	/// <summary>
	/// Two clips per bank, for example "bounce1" and "bounce2".
	/// </summary>
	static AudioClip[] Clips (string name) => new[] { Clip(name + "1"), Clip(name + "2") };
}

// The start: a console host that does the engine's part. It builds the scenes, runs frames of 1/30 s and takes
// one typed command a line; after each it prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host {
	public static void Main () {
		Start();
		Console.WriteLine(Show());
		for (string line; (line = Console.ReadLine()) != null;) {
			Command(line);
			Console.WriteLine(Show());
		}
	}
	
	// Leaves whatever ran before and loads the scene, Title unless named, in one frame.
	public static void Start (string scene = "Title") {
		Engine.build = Scenes.Build;
		Engine.objects.ForEach(UnityEngine.Object.Destroy);
		Time.time = 0f;
		Application.LoadLevel(scene);
		Engine.Frame();
	}
	
	public static void Command (string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float Number (int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
		switch (words.FirstOrDefault()) {
			case "wait":
				for (int frames = (int)MathF.Round(Number(1) / Time.deltaTime); frames > 0; frames--) { Engine.Frame(); }
				return;
			case "tap":
			case "touch":
				Engine.Press(Number(1), Number(2), words[0] == "touch");
				break;
			case "click":
				Solid(o => o.name == words[1])?.SendMessage("OnMouseDown");
				break;
			case "hit":
			case "bump":
				// The newest arrow meets the first object with that tag, while both colliders are on.
				var arrow = Engine.objects.LastOrDefault(o => o.GetComponent<ArrowSpin>());
				var other = Solid(o => o.tag == words[1]);
				if (!arrow || !On(arrow) || !other) { break; }
				if (words[0] == "hit") {
					arrow.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
					other.SendMessage("OnTriggerEnter", arrow.GetComponent<Collider>());
				} else {
					arrow.SendMessage("OnCollisionEnter", new Collision { transform = other.transform });
				}
				break;
			default:
				Console.WriteLine("Commands: wait SECONDS, tap X Y, touch X Y, click NAME, hit TAG, bump TAG");
				return;
		}
		Engine.Frame();
	}
	
	// The scene's name, the labels drawn in the last frame, and the hearts, if any.
	public static string Show () {
		var lines = Engine.labels.Prepend("== " + Application.loadedLevelName).ToList();
		var hearts = Engine.objects.Select(o => o.GetComponent<Heart>()).Where(h => h).OrderBy(h => h.index).ToList();
		if (hearts.Count > 0) {
			lines.Add("hearts: " + string.Join(" ", hearts.Select(h => h.GetComponent<Renderer>().material.name)));
		}
		return string.Join("\n", lines);
	}
	
	// The first live object that matches, with its collider on.
	static GameObject Solid (Func<GameObject, bool> match) => Engine.objects.FirstOrDefault(o => match(o) && o.activeInHierarchy && On(o));
	static bool On (GameObject o) => o.GetComponent<Collider>() && o.GetComponent<Collider>().enabled;
}

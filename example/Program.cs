// The host's part: registers the scenes, loads DTitle and runs the typed commands frame by frame.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
	/// <summary>
	/// Runs the title's first frame, then one command per input line until input ends or a script
	/// calls Application.Quit.
	/// </summary>
	public static void Main()
	{
		Start();
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine()) != null) Run(line);
	}

	// Drops whatever a run before kept, then loads the title
	public static void Start()
	{
		// Destroy only queues each object, and the Frame below removes them before it builds
		// DTitle; this also drops objects kept across loads, which loading the title alone would
		// leave in place.
		foreach (Transform t in Object.FindObjectsOfType<Transform>()) Object.Destroy(t.gameObject);
		// A quit left over from the last run would otherwise stop every Frame, including the one
		// that loads the title.
		Application.hasQuit = false;
		Scenes.Register();
		Application.LoadLevel("DTitle");
		Frame();
	}

	public static void Run(string command)
	{
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case "tap":
				// Three frames: the first only moves the pointer, the second is the press that
				// reaches pointer-down handlers, and the third is the release that clicks a Button
				// pressed at the same spot.
				Input.mousePosition = Point(words);
				Frame();
				Input.mouseButtonHeld = true;
				Frame();
				Input.mouseButtonHeld = false;
				Frame();
				break;
			case "touch":
				Input.touches = new[] { new Touch { position = Point(words), phase = Enum.Parse<TouchPhase>(words[3], true) } };
				Frame();
				Input.touches = new Touch[0];
				break;
			case "key":
				// The key named in the command is ignored. GetKeyDown sees Escape only in the
				// first frame, and the second frame makes the engine forget it, so a later key
				// command counts as a new press.
				Input.keysHeld.Add(KeyCode.Escape);
				Frame();
				Input.keysHeld.Clear();
				Frame();
				break;
			case "wait":
				// With 0.02 s frames, wait 1 runs 50 frames; the small margin stops float drift in
				// t from adding a 51st.
				for (float t = 0; t < float.Parse(words[1]) - 0.001f; t += Time.deltaTime) Frame();
				break;
			case "look":
				Look();
				break;
			case null:
				break;
			default:
				Console.WriteLine("commands: tap X Y, touch X Y began|moved|ended, key escape, wait SECONDS, look");
				break;
		}
	}

	static Vector3 Point(string[] words)
	{
		return new Vector3(float.Parse(words[1]), float.Parse(words[2]));
	}

	static void Frame()
	{
		if (!Application.hasQuit) Application.Frame();
	}

	// The scene's name, then each object that shows something or can be touched
	static void Look()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (Transform t in Object.FindObjectsOfType<Transform>())
		{
			Graphic graphic = t.GetComponent<Graphic>();
			string shows = graphic != null && graphic.color.a > 0 ? (graphic is Text text ? text.text : ((RawImage)graphic).texture?.name) : t.GetComponent<UISprite>()?.spriteName;
			if (shows != null || t.GetComponent<Collider>() != null || t.GetComponent<Collider2D>() != null)
			{
				Console.WriteLine(t.name + " " + Mathf.RoundToInt(t.position.x) + "," + Mathf.RoundToInt(t.position.y) + (shows == null ? "" : " " + shows));
			}
		}
	}
}

// The scenes as the editor's scene files hold them: names, tags, components, wired fields,
// positions (screen pixels) and collider boxes. Textures and clips are blank named placeholders.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		// Build order sets Application.loadedLevel: DTitle is 0, DScene 1, DNotes 2, DMidi 3 and
		// Piano 4. Registering again removes and re-adds each entry, so the indexes stay the same.
		Application.AddScene("DTitle", Title);
		Application.AddScene("DScene", Game);
		Application.AddScene("DNotes", Notes);
		Application.AddScene("DMidi", Midi);
		Application.AddScene("Piano", Piano);
	}

	static void Title()
	{
		GameObject camera = MakeCamera("Main Camera");
		camera.AddComponent<AudioSource>().clip = new AudioClip("piano", 1);
		camera.AddComponent<DTitleMouseHandler>();
		GameObject container = Make("SongContainer", 0, 0);
		container.tag = "Song Container";
		container.AddComponent<DSong>();
		GameObject back = Make("BackButton", 0, 0);
		back.tag = "Back Button";
		back.AddComponent<DBackHandler>().adTimer = 20;

		GameObject mainMenu = Make("MainMenu", 0, 0);
		GameObject songLoaders = Make("SongLoaders", 0, 0);
		string[] notes = { "C", "D", "E", "F", "G", "A", "B" };
		string[] labels = { "Songs", "DNotes", "DMidi", "Piano", null, null, null };
		// Seven main-menu keys: key 0 opens the song panel, keys 1 to 3 load the scene named in
		// their label, and keys 4 to 6 have no label, so they get no scene and are flagged as idle
		// keys.
		for (int i = 0; i < notes.Length; i++)
		{
			DTitleKey key = TitleKey(mainMenu, mainMenu, songLoaders, i, notes[i], labels[i]);
			key.songLoader = i == 0;
			key.sceneToLoad = i > 0 ? labels[i] : null;
			key.idleKey = labels[i] == null;
		}
		string[] songs = { "JingleBells", "OdeToJoy", "MerryXmas", "Wenceslas", "Back" };
		// The song panel reuses the first five notes; the first four set up the song named in
		// their label, and the fifth, Back, is the one flagged backFromSnowflakeSongs.
		for (int i = 0; i < songs.Length; i++)
		{
			DTitleKey key = TitleKey(songLoaders, mainMenu, songLoaders, i, notes[i], songs[i]);
			key.songSetup = i < 4;
			key.songToLoad = songs[i];
			key.backFromSnowflakeSongs = i == 4;
		}
		// Hidden from the start, so its keys get no Awake until the panel is activated.
		songLoaders.SetActive(false);
	}

	static DTitleKey TitleKey(GameObject panel, GameObject mainMenu, GameObject songLoaders, int i, string note, string label)
	{
		// Keys sit at x = 90 + 150 * i, so key 0 is at 90 and key 6 at 990. Their 140-wide boxes
		// leave 10-pixel gaps, and each box spans y 600 to 1000.
		GameObject go = Make("Key", 90 + 150 * i, 800, panel);
		DTitleKey key = go.AddComponent<DTitleKey>();
		key.note = note;
		key.mainMenu = mainMenu;
		key.songLoaders = songLoaders;
		key.onTex = new Texture("key_on");
		key.offTex = new Texture("key_off");
		go.AddComponent<RawImage>().texture = key.offTex;
		go.AddComponent<BoxCollider2D>().size = new Vector2(140, 400);
		// The label is a child at y 550, below the key's box, and has no collider, so it never
		// catches a tap itself.
		if (label != null) Label("Label", 0, -250, label, go);
		return key;
	}

	static void Game()
	{
		MakeCamera("Main Camera");
		GameObject explode = Make("Explosion", 0, 0);
		// A prefab stays out of the scene: it gets no Awake, Start or Update and cannot be found,
		// and only clones made by Instantiate take part.
		explode.prefab = true;
		explode.AddComponent<RawImage>().texture = new Texture("explosion");
		explode.AddComponent<DSnowflakeDestroy>();

		GameObject player = Make("NotePlayer", 0, 0);
		player.AddComponent<AudioSource>();
		DKeyController controller = player.AddComponent<DKeyController>();
		controller.snowflakeList.AddRange(new[] { new Texture("flake1"), new Texture("flake2"), new Texture("flake3") });
		controller.baseScorePerFlake = 100;
		controller.speed = 100;
		AudioClip clip = new AudioClip("flake", 1);
		string[] names = { "Hex (-1)", "Hex", "Hex (1)", "Hex (2)", "Hex (3)", "Hex (4)", "Hex (5)", "Hex (6)" };
		// Row r sits at y 600 + 82 * r and hex k at x 67 + 135 * k, so hex 7 is at 1012. The 120
		// by 80 boxes leave gaps of 15 pixels across and 2 pixels between rows.
		for (int row = 0; row < controller.keys.Length; row++)
		{
			GameObject rowObject = Make("Row " + row, 0, 600 + 82 * row, player);
			controller.keys[row] = rowObject.transform;
			for (int k = 0; k < names.Length; k++)
			{
				GameObject hex = Make(names[k], 67 + 135 * k, 0, rowObject);
				DKey key = hex.AddComponent<DKey>();
				key.clip = clip;
				key.explode = explode;
				hex.AddComponent<RawImage>();
				hex.AddComponent<BoxCollider2D>().size = new Vector2(120, 80);
				Label("Letter", 0, 0, "", hex);
			}
		}
		// The score and note labels have no parent, so 1880 is their screen y.
		controller.scoreTxt = Label("Score", 200, 1880, "Score: 0");
		controller.noteTxt = Label("Note", 900, 1880, "");

		// Everything under Menu is moved 160 up, so the Play button, at local y 1550, sits at
		// screen y 1710.
		GameObject menuObject = Make("Menu", 0, 160);
		DMenu menu = menuObject.AddComponent<DMenu>();
		menu.speed = 1000;
		menu.gameController = controller;
		controller.menu = menu;
		menu.openMenu = Make("OpenMenu", 0, 0, menuObject);
		// Play and Continue call the same StartGame, with true and false as its argument.
		MakeButton("Play", 540, 1550, menu.openMenu).onClick.Add(new PersistentCall(menu, "StartGame", true));
		menu.failMenu = Make("FailMenu", 0, 0, menuObject);
		menu.scoreText = Label("FinalScore", 540, 1700, "", menu.failMenu);
		menu.coinCounter = Label("Coins", 540, 1640, "", menu.failMenu);
		MakeButton("Continue", 540, 1560, menu.failMenu).onClick.Add(new PersistentCall(menu, "StartGame", false));
		// Home holds two calls: SetScore on the controller, then LoadScene with DTitle on the
		// menu.
		MakeButton("Home", 540, 1460, menu.failMenu).onClick.AddRange(new[] { new PersistentCall(controller, "SetScore"), new PersistentCall(menu, "LoadScene", "DTitle") });
		menu.failMenu.SetActive(false);
		// NoCoins has no parent, so it sits at the screen centre, 540, 960.
		menu.noCoins = Label("NoCoins", 540, 960, "Not enough coins").gameObject.AddComponent<DTextFade>();
		menu.noCoins.speed = 4;
	}

	static void Notes()
	{
		MakeCamera("Main Camera");
		GameObject note = Make("Note", 0, 0);
		note.prefab = true;
		DNote noteScript = note.AddComponent<DNote>();
		noteScript.clip = new AudioClip("note", 1);
		note.AddComponent<RawImage>().texture = new Texture("note");
		note.AddComponent<BoxCollider2D>().size = new Vector2(100, 100);
		// When Instantiate clones the note, the copied call is retargeted to the clone's own
		// DNote, because the copy maps every reference into the original tree.
		note.AddComponent<Button>().onClick.Add(new PersistentCall(noteScript, "PlayNote"));

		GameObject player = Make("NotePlayer", 0, 0);
		player.AddComponent<AudioSource>();
		DNoteFaller faller = player.AddComponent<DNoteFaller>();
		faller.note = note;
		faller.speedModifier = 1;
		Make("NoteParent", 0, 0);
		Button back = MakeButton("Back", 100, 1850, null);
		// The DLoadScene component sits on the Back button itself and is also the target of its
		// call.
		back.onClick.Add(new PersistentCall(back.gameObject.AddComponent<DLoadScene>(), "LoadScene", "DTitle"));
	}

	static void Midi()
	{
		// This camera is not tagged MainCamera, so Camera.main finds no camera in this scene.
		Make("Camera", 540, 960).AddComponent<Camera>();
		for (int i = 0; i < 8; i++)
		{
			// Keys carry note numbers 60 to 67 in both their name and _note. They sit at x = 67 +
			// 135 * i and have 3D boxes 130 wide and 600 tall, centred at y 800.
			GameObject key = Make("Key " + (60 + i), 67 + 135 * i, 800);
			key.AddComponent<DMidi>()._note = 60 + i;
			key.AddComponent<BoxCollider>().size = new Vector3(130, 600, 1);
		}
	}

	static void Piano()
	{
		Make("Manager", 0, 0).AddComponent<Manager>();
		GameObject camera = MakeCamera("Main Camera");
		Sequencer sequencer = Make("Sequencer", 0, 0).AddComponent<Sequencer>();
		touchManager touch = Make("TouchManager", 0, 0).AddComponent<touchManager>();
		touch.thisCamera = camera.GetComponent<Camera>();
		touch.theSequencer = sequencer;
		for (int i = 0; i < 6; i++)
		{
			// Two rows of three: i % 3 picks the column at 180, 540 or 900, and i / 3 picks the
			// row at y 1400 or 1000, so pad 5 (i = 4) is at 540, 1000.
			GameObject pad = Make("Pad " + (i + 1), 180 + 360 * (i % 3), 1400 - 400 * (i / 3));
			pad.AddComponent<AudioSource>().clip = new AudioClip("pad" + (i + 1), 0.5f);
			pad.AddComponent<BoxCollider>().size = new Vector3(300, 300, 1);
			GameObject face = Make("Face", 0, 0, pad);
			face.AddComponent<UISprite>().spriteName = "pad";
			// Each pad's face tweens to 10 pixels below the pad over 0.2 s.
			TweenPosition tween = face.AddComponent<TweenPosition>();
			tween.to = new Vector3(0, -10);
			tween.duration = 0.2f;
		}
		sequencer.recordButton = PianoButton("RecordButton", 300, "record_button", sequencer, "SequenceStart");
		sequencer.playButton = PianoButton("PlayButton", 780, "play_button", sequencer, "PlayStart");
	}

	static GameObject PianoButton(string name, float x, string sprite, Sequencer sequencer, string method)
	{
		// The Record and Play buttons sit at y 400. A press reaches the Button through the 3D box,
		// because the pointer hits any box collider.
		GameObject go = Make(name, x, 400);
		go.AddComponent<BoxCollider>().size = new Vector3(300, 150, 1);
		Make("Sprite", 0, 0, go).AddComponent<UISprite>().spriteName = sprite;
		Wiggle wiggle = go.AddComponent<Wiggle>();
		// A click holds two calls: the named sequencer method and WiggleMe.
		go.AddComponent<Button>().onClick.AddRange(new[] { new PersistentCall(sequencer, method), new PersistentCall(wiggle, "WiggleMe") });
		return go;
	}

	static GameObject Make(string name, float x, float y, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		// Parenting first leaves the new object at world zero, so the localPosition set next makes
		// x and y relative to the parent.
		go.transform.SetParent(parent?.transform);
		go.transform.localPosition = new Vector3(x, y);
		return go;
	}

	static GameObject MakeCamera(string name)
	{
		// Centred on the 1080 by 1920 screen and tagged so that Camera.main finds it.
		GameObject go = Make(name, 540, 960);
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		return go;
	}

	static Text Label(string name, float x, float y, string text, GameObject parent = null)
	{
		Text label = Make(name, x, y, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Button MakeButton(string name, float x, float y, GameObject parent)
	{
		// The button is its own label: the text object gets a 300 by 80 box and the Button, so a
		// tap on the text clicks it.
		Text label = Label(name, x, y, name, parent);
		label.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(300, 80);
		return label.gameObject.AddComponent<Button>();
	}
}

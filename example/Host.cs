// The start: does the Unity host's part for the game. It loads the game's scene as a Unity scene
// holds it (there is no art), runs frames of 0.02 s and delivers the commands read from standard
// input, one a line (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host {

	/// <summary>
	/// Only ArgumentException is caught. An unknown command, a missing active object or a key name
	/// outside KeyCode prints its message and reading goes on. Any other exception, such as a
	/// missing word or a bad number, leaves Main.
	/// </summary>
	public static void Main () {
		Load ();
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine ()) != null) {
			try {
				Run (line);
			} catch (ArgumentException e) {
				Console.WriteLine (e.Message);
			}
		}
	}

	/// <summary>Starts the game afresh: an empty scene, then the game's scene and its first frames.</summary>
	public static void Load () {
		// Roots kept by DontDestroyOnLoad go too, though LoadLevel alone would spare them, so each
		// Load starts empty. The copy is needed because Destroy removes each root from this list.
		foreach (Transform root in Engine.roots.ToArray ()) {
			UnityEngine.Object.Destroy (root.gameObject);
		}
		// LoadLevel hands the scene's name to sceneLoader, so this must come first; BuildScene
		// builds the same scene whatever the name.
		Application.sceneLoader = BuildScene;
		Application.LoadLevel ("GamePlaySceneplane");
		// 0.1 s rounds to 5 frames, so every active script has had its Start before the first
		// command is read.
		Run ("wait 0.1");
	}

	/// <summary>Delivers one command as the host would; each but wait and show is one frame.</summary>
	public static void Run (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault ()) {
		case "send":
			// A fourth word is parsed as a bool and passed to the method; without it the method
			// gets null.
			Active (words[1]).SendMessage (words[2], words.Length > 3 ? bool.Parse (words[3]) : null);
			break;
		case "key":
			// The key counts for this frame only; return skips the extra frame after the switch.
			Engine.Step (Enum.Parse<KeyCode> (words[1]));
			return;
		case "touch":
			Engine.Step (KeyCode.None, new Touch { position = new Vector2 (float.Parse (words[1]), float.Parse (words[2])), phase = TouchPhase.Ended });
			return;
		case "collide":
		case "trigger":
			// Both objects must be active. Each gets the other's first Collider, or null where the
			// other has none; collide wraps it in a Collision, trigger passes it bare.
			GameObject a = Active (words[1]), b = Active (words[2]);
			if (words[0] == "collide") {
				a.SendMessage ("OnCollisionEnter", new Collision { collider = b.GetComponent<Collider> () });
				b.SendMessage ("OnCollisionEnter", new Collision { collider = a.GetComponent<Collider> () });
			} else {
				a.SendMessage ("OnTriggerEnter", b.GetComponent<Collider> ());
				b.SendMessage ("OnTriggerEnter", a.GetComponent<Collider> ());
			}
			break;
		case "background":
		case "foreground":
			// The list is copied first, so a pause handler that shows or hides objects does not
			// disturb the loop.
			foreach (GameObject active in Engine.ActiveObjects ().ToArray ()) {
				active.SendMessage ("OnApplicationPause", words[0] == "background");
			}
			break;
		case "wait":
			// Seconds times 50, rounded to even: wait 1.5 runs 75 frames, while wait 0.01 gives
			// 0.5 and so no frame.
			for (int frame = (int)Math.Round (double.Parse (words[1]) * 50); frame > 0; frame--) {
				Engine.Step ();
			}
			return;
		case "show":
			Show (Engine.roots, "");
			return;
		default:
			throw new ArgumentException ("unknown command: " + line);
		}
		// Commands that break rather than return get one frame here, so FixedUpdate, Update and
		// due timers see what the message changed.
		Engine.Step ();
	}

	/// <summary>
	/// Searches active objects depth first from the roots; btn_left, which sits under both
	/// LevelSelection and GamePlay, resolves to whichever active one comes first.
	/// </summary>
	static GameObject Active (string name) => GameObject.Find (name) ?? throw new ArgumentException ("no active object " + name);

	/// <summary>The screen as text: each active object under its parent, with what it shows.</summary>
	static void Show (IEnumerable<Transform> level, string indent) {
		foreach (Transform transform in level) {
			if (!transform.gameObject.activeSelf) continue;
			string line = indent + transform.gameObject.name;
			// A zero position and an identity rotation are left out, so an untouched object shows
			// its name alone.
			if (!transform.position.Equals (default (Vector3))) line += " at " + transform.position;
			if (!transform.rotation.Equals (Quaternion.identity)) line += " turned " + transform.rotation;
			// Each component adds only its first matching arm; a UILabel is a Behaviour but
			// matches earlier, so a disabled label still shows its text and not off.
			foreach (Component component in transform.gameObject.GetComponents<Component> ()) {
				line += component switch {
					UILabel label => " \"" + label.text + "\"",
					UISprite sprite => " sprite " + sprite.spriteName,
					Behaviour behaviour when !behaviour.enabled => " " + behaviour.GetType ().Name + " off",
					Renderer renderer when !renderer.enabled => " renderer off",
					Rigidbody body when body.useGravity => " gravity on",
					_ => ""
				};
			}
			Console.WriteLine (line);
			Show (Enumerable.Range (0, transform.childCount).Select (transform.GetChild), indent + "  ");
		}
	}

	static GameObject Make (string name, GameObject parent = null, string tag = "Untagged") {
		var made = new GameObject (name) { tag = tag };
		// The new object starts as a root; setting parent moves it into the parent's children, and
		// a null or destroyed parent leaves it a root.
		if (parent) made.transform.parent = parent.transform;
		return made;
	}

	static T Add<T> (string name, GameObject parent) where T : Component, new () => Make (name, parent).AddComponent<T> ();

	/// <summary>An object that the physics engine reports contacts for.</summary>
	static T Part<T> (string name, GameObject parent) where T : Component, new () {
		T part = Add<T> (name, parent);
		part.gameObject.AddComponent<Collider> ();
		return part;
	}

	static GameObject Menu (string name, GameObject parent, params string[] buttons) {
		GameObject menu = Make (name, parent);
		// Built hidden, so the menu and its MenuListener buttons do not wake with the scene.
		menu.SetActive (false);
		foreach (string button in buttons) Add<MenuListener> (button, menu);
		return menu;
	}

	/// <summary>An AudioSource with the script, each of whose AudioClip fields gets a clip named after it.</summary>
	static void Sound<T> () where T : MonoBehaviour, new () {
		GameObject source = Make (typeof (T).Name);
		source.AddComponent<AudioSource> ();
		T script = source.AddComponent<T> ();
		// Naming each clip after its field lets the printed sound lines tell which field was
		// played.
		foreach (FieldInfo field in script.GetType ().GetFields ().Where (f => f.FieldType == typeof (AudioClip))) {
			field.SetValue (script, new AudioClip { name = field.Name });
		}
	}

	/// <summary>The game's one scene, built under the loading engine, so every field is set before Awake.</summary>
	static void BuildScene (string scene) {
		// The level and fireBall prefabs sit under this inactive holder, so their scripts never
		// wake; only copies made by Instantiate, which become active roots, run.
		GameObject prefabs = Make ("Prefabs");
		prefabs.SetActive (false);

		GameObject menus = Make ("MenuManager", null, "MenuManager");
		GameObject mainMenu = Menu ("MainMenu", menus, "btn_play", "btn_fb", "btn_more_games", "btn_rate");
		MenuListener soundButton = Add<MenuListener> ("btnSound", mainMenu);
		soundButton.soundDprite = soundButton.gameObject.AddComponent<UISprite> ();

		GameObject selection = Menu ("LevelSelection", menus);
		LevelDrawController pages = selection.AddComponent<LevelDrawController> ();
		pages.leftBtn = Add<MenuListener> ("btn_left", selection).gameObject;
		pages.rightBtn = Add<MenuListener> ("btn_right", selection).gameObject;
		pages.drawArray = new GameObject[2];
		// Two pages of ten: page index 1 makes btn_level11 to btn_level20 with ids 11 to 20, and
		// only page index 0 starts shown.
		for (int page = 0; page < pages.drawArray.Length; page++) {
			pages.drawArray[page] = Make ("Page" + (page + 1), selection);
			pages.drawArray[page].SetActive (page == 0);
			for (int id = page * 10 + 1; id <= page * 10 + 10; id++) {
				LevelSelfController level = Add<LevelSelfController> ("btn_level" + id, pages.drawArray[page]);
				level.levelId = id;
				level.gameObject.AddComponent<UIImageButton> ();
				level.lockSprite = Add<UISprite> ("lock", level.gameObject).gameObject;
				Add<UILabel> ("number", level.gameObject);
			}
		}

		GameObject play = Menu ("GamePlay", menus, "btn_pause");
		Add<InputManager> ("btn_left", play);
		Add<InputManager> ("btn_right", play);
		UILabel levelNo = Add<UILabel> ("LevelNo", play);
		UILabel tutorial = Add<UILabel> ("TutorialText", play);
		tutorial.text = "Hold the arrows to climb and dive";
		tutorial.gameObject.SetActive (false);
		Add<UILabel> ("StarCount", play).gameObject.tag = "StarCount";

		GameObject complete = Menu ("LevelComplete", menus, "btn_next", "btn_restart", "btn_home", "btn_levels");
		complete.AddComponent<LevelCompleteController> ().starsSprite =
			Enumerable.Range (1, 3).Select (n => Add<UISprite> ("StarSprite" + n, complete)).ToArray ();
		GameObject fail = Menu ("LevelFail", menus, "btn_restart", "btn_home", "btn_levels");

		MenuManager menuManager = menus.AddComponent<MenuManager> ();
		menuManager.MenusList = new[] { mainMenu, selection, play, complete, fail };
		menuManager.pauseMenu = Menu ("PauseMenu", menus, "btn_resume", "btn_home", "btn_restart");
		// Set before the player's first activation because its Awake records this position as the
		// start that OnEnable restores each time the player is enabled.
		PlaneController plane = Part<PlaneController> ("Player", null);
		plane.gameObject.tag = "Player";
		plane.transform.position = new Vector3 (-20, 19, 0);
		plane.gameObject.SetActive (false);
		menuManager.player = plane.gameObject;
		GameManager gameManager = Add<GameManager> ("GameManager", null);
		gameManager.gameObject.SetActive (false);
		gameManager.levelNo = levelNo;
		gameManager.tutorialText = tutorial.gameObject;
		gameManager.Levels = Enumerable.Range (1, Constants.TOTAL_LEVELS).Select (n => Level (n, prefabs)).ToArray ();
		menuManager.gameManager = gameManager.gameObject;

		Sound<SoundManager> ();
		Sound<SoundScript> ();
		Make ("AdsManager").AddComponent<AdsManager> ();

		// ObjectPool buffers three copies at its Start and names them fireBall, the name
		// GetObjectForType is asked for.
		GameObject fireBall = Part<Rigidbody> ("fireBall", prefabs).gameObject;
		ObjectPool pool = Make ("ObjectPool").AddComponent<ObjectPool> ();
		pool.objectPrefabs = new[] { fireBall };
		pool.amountToBuffer = new[] { 3 };

		GameOver gameOver = Add<GameOver> ("GameOver", null);
		gameOver.Retry = Add<GUITexture> ("Retry", gameOver.gameObject);
		// A touch at (150, 130) hits Retry, which spans x 100 to 300 and y 100 to 180; one at
		// (450, 130) hits Next.
		gameOver.Retry.pixelInset = new Rect (100, 100, 200, 80);
		gameOver.Next = Add<GUITexture> ("Next", gameOver.gameObject);
		gameOver.Next.pixelInset = new Rect (400, 100, 200, 80);
	}

	/// <summary>A level prefab, kept out of the scene under the inactive holder.</summary>
	static GameObject Level (int number, GameObject prefabs) {
		// PlaneController finds the level by this tag, and that lookup sees only active objects,
		// so this prefab itself is never the one found.
		GameObject level = Make ("Level" + number, prefabs, "LevelManager");
		level.AddComponent<LevelManager> ();
		// i = 1 to 3 gives Star1 to Star3 at x 10, 20 and 30; i = 4 gives the exit at x 40; all
		// sit at y 19, the player's starting height.
		for (int i = 1; i <= 4; i++) {
			LevelStars star = Part<LevelStars> (i < 4 ? "Star" + i : "Exit", level);
			star.isExitPoint = i == 4;
			star.transform.position = new Vector3 (i * 10, 19, 0);
			star.gameObject.AddComponent<SpriteRenderer> ();
			star.GetComponent<Collider> ().isTrigger = true;
			star.firework = Make ("Firework", star.gameObject);
			star.firework.SetActive (false);
		}
		// Its Collider is no trigger, so collide Player Wall reaches PlaneController's
		// OnCollisionEnter, which sets IS_COLLIDED.
		Part<MovingWall> ("Wall", level).transform.position = new Vector3 (15, 19, 0);
		Make ("Floor", level, "Floor").AddComponent<Collider> ();
		Part<PendulumNew> ("Pendulum", level).activateR = true;
		Rotate rotor = Part<Rotate> ("Rotor", level);
		rotor.axis = Rotate.ConstraintAxis.Z;
		rotor.Speed = 90;

		FireBallManager chain = Part<FireBallManager> ("FireZone", level);
		chain.GetComponent<Collider> ().isTrigger = true;
		chain.timeDelay = 0.5f;
		// Each ball is a Part with its own Collider; with gravity off, show prints no gravity note
		// for them.
		chain.fireBallContainer = Enumerable.Range (1, 3).Select (n => Part<Rigidbody> ("Ball" + n, chain.gameObject)).ToArray ();
		foreach (Rigidbody ball in chain.fireBallContainer) ball.useGravity = false;
		FireBallManager rain = Add<FireBallManager> ("FireRain", level);
		rain.isRandom = true;
		rain.timeToThrow = 2;
		rain.radius = 10;
		return level;
	}
}

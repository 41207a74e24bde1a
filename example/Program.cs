/*
 * Runs the game without a window, from console commands. Start registers the three scene builders
 * with Host, sets the pointer to released, requests MainMenu and runs one frame so that scene is
 * built and started. Main then passes each input line to Run until input ends or Application.Quit
 * sets Host.quit. Run turns a line into a message to behaviours, a pointer change, a number of 60
 * Hz frames, or a printout of every active object. LevelSelection and GamePlay build their objects
 * with Make and Add and wire the controllers through their public fields. All shared state lives
 * in the static Host, Input, Time and Application classes, so Start must run before Run.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds the three scenes, loads MainMenu and reads input lines.
/// </summary>
public static class Program
{
	public static void Main()
	{
		// Start comes first so the scene table is filled and MainMenu has had its first frame
		// before any command arrives.
		Start();
		string line;
		// The loop ends at the end of input or after a frame in which Application.Quit set
		// Host.quit.
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	public static void Start()
	{
		// MainMenu is only a controller object; the lambda runs when Frame finds Host.next set to
		// this name.
		Host.scenes["MainMenu"] = () => Make("MainMenu").AddComponent<MainMenuController>();
		Host.scenes["LevelSelection"] = LevelSelection;
		Host.scenes["GamePlay"] = GamePlay;
		Host.quit = false;
		// The pointer starts released, so held is false and the first "down" counts as a fresh
		// press.
		Input.Pointer(Vector3.zero, false);
		// LoadLevel only records Host.next; the Frame below clears all objects, builds the scene
		// and runs its first frame.
		Application.LoadLevel("MainMenu");
		Host.Frame();
	}

	public static void Run(string line)
	{
		// An empty line gives the single word "", which reaches the default branch; a missing
		// argument throws IndexOutOfRangeException, and a doubled space gives an empty word that
		// the number parsers reject. Each of these ends in the "unknown command" message.
		string[] words = line.Split(' ');
		try
		{
			switch (words[0])
			{
				case "press":
					// The words after the method name become int arguments, so "press OnLevels 3"
					// passes 3 and "press OnPlay" passes none.
					object[] args = words.Skip(2).Select(w => (object)int.Parse(w)).ToArray();
					// GetMethod(name) finds public methods only, so a press never reaches a
					// behaviour whose method of that name is private, even though Send itself
					// would find it.
					foreach (MonoBehaviour b in Host.Behaviours().Where(b => b.GetType().GetMethod(words[1]) != null))
					{
						Host.Send(b, words[1], args);
					}
					// One frame follows the press, so a LoadLevel it caused is carried out before
					// the next command.
					Host.Frame();
					break;
				case "down":
				case "drag":
				case "up":
					// Coordinates are screen pixels. Pointer derives the press and release edges
					// from the previous state, so a drag while held is no new press; the edge
					// lasts one frame, because Frame calls Input.Release.
					Input.Pointer(new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0f), words[0] != "up");
					Host.Frame();
					break;
				case "wait":
					// Seconds become frames at 60 per second, rounded: "wait 0.5" runs 30 frames
					// and "wait 2.5" runs 150. With timeScale 0 the frames still run, but
					// deltaTime is 0, so game time stands still.
					for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60f); i > 0; i--)
					{
						Host.Frame();
					}
					break;
				case "show":
					// The invariant culture keeps decimal points as dots whatever the machine's
					// locale.
					Console.WriteLine("scene " + Application.loadedLevelName + " timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
					foreach (GameObject o in Host.objects.Where(o => o.activeInHierarchy))
					{
						Transform t = o.transform;
						// An Image sprite wins over a SpriteRenderer sprite; an object with
						// neither prints no sprite field.
						Sprite sprite = o.GetComponent<Image>()?.sprite ?? o.GetComponent<SpriteRenderer>()?.sprite;
						Console.WriteLine(Path(t) + " pos=" + Show(t.position) + " rot=" + Show(t.eulerAngles) + " scale=" + Show(t.localScale)
							+ (o.GetComponent<Text>() != null ? " text=\"" + o.GetComponent<Text>().text + "\"" : "")
							+ (sprite != null ? " sprite=" + sprite.name : "")
							+ (o.animation?.playing != null ? " clip=" + o.animation.playing : ""));
					}
					break;
				default:
					// Unknown command words throw the same exception as bad numbers, so both end
					// in one message.
					throw new FormatException();
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			// Only parse errors and missing words land here; any other exception leaves Run.
			Console.WriteLine("unknown command: " + line);
		}
	}

	/// <summary>
	/// A root object gives "/Name" and a child "/Parent/Child", e.g. "/First Person
	/// Controller/Arrow", the rooted form that GameObject.Find accepts.
	/// </summary>
	private static string Path(Transform t) => (t.parent != null ? Path(t.parent) : "") + "/" + t.name;

	/// <summary>
	/// Adding 0.0 turns the negative zero that rounding leaves (from -0.001, say) into +0, so it
	/// prints 0.00 rather than -0.00.
	/// </summary>
	private static string Show(Vector3 v) => "(" + string.Join(", ", new[] { v.x, v.y, v.z }.Select(f => (Math.Round(f, 2) + 0.0).ToString("0.00", CultureInfo.InvariantCulture))) + ")";

	/// <summary>
	/// The parent is set before the position, so x, y and z are world coordinates: the Arrow made
	/// at (0,3,0) under the player at (0,1,0) gets localPosition (0,2,0).
	/// </summary>
	private static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f, string tag = "Untagged")
	{
		GameObject o = new GameObject(name);
		o.tag = tag;
		o.transform.parent = parent?.transform;
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// CharacterController derives from Collider, so this one helper sizes both it and the boxes.
	/// </summary>
	private static T Add<T>(GameObject o, float width = 1f, float height = 1f, float depth = 1f) where T : Collider, new()
	{
		T c = o.AddComponent<T>();
		c.size = new Vector3(width, height, depth);
		return c;
	}

	/// <summary>
	/// Sprites carry only a name, which show prints and the tests compare.
	/// </summary>
	private static Sprite Art(string name) => new Sprite { name = name };

	private static void LevelSelection()
	{
		GameObject levels = Make("Levels");
		// Level1 gets no Lock child; Levels 2 to 5 each get one.
		for (int k = 1; k <= 5; k++)
		{
			GameObject level = Make("Level" + k, levels);
			if (k > 1)
			{
				Make("Lock", level);
			}
		}
		// totalLevels matches the five entries built above.
		LevelSelectionController controller = Make("LevelSelection").AddComponent<LevelSelectionController>();
		controller.totalLevels = 5;
		controller.levels = levels;
	}

	private static void GamePlay()
	{
		// With orthographicSize 5 and a 640-pixel screen height, one pixel is 10/640 = 0.015625
		// units, so screen point (160,160) maps to world (995,-2.5), the Joystick, and (800,160)
		// to (1005,-2.5), the RunButton. At x near 1000 the HUD lies far beyond the ground, which
		// ends at x 250.
		Camera cam = Make("HUDCamera", null, 1000f, 0f, -10f, "HUDCamera").AddComponent<Camera>();
		cam.orthographicSize = 5f;
		GameObject joystick = Make("Joystick", null, 995f, -2.5f);
		// A drag to (160,224) lands 1.5 units below centre, i.e. 1 above the stick, which reads y
		// = +1 at radius 1.
		joystick.AddComponent<Joystick>().radius = 1f;
		Add<BoxCollider>(joystick);
		// Inactive objects get no Awake, Start or Update; Wake sends Awake once the object is
		// activated.
		joystick.SetActive(false);
		GameObject runButton = Make("RunButton", null, 1005f, -2.5f);
		Sprite run = Art("run");
		runButton.AddComponent<SpriteRenderer>().sprite = run;
		Add<BoxCollider>(runButton);
		DialogButtonRun button = runButton.AddComponent<DialogButtonRun>();
		button.hasTexture = true;
		button.texture1 = run;
		button.texture2 = Art("run_pressed");
		GameObject lifebar = Make("LifeBar", null, 1000f, 4.5f);
		lifebar.AddComponent<Image>().sprite = Art("greenbar");
		Text score = Make("Score", null, 1005f, 4.5f).AddComponent<Text>();
		// The three panels start hidden; FinalScore hangs under LevelComplete, so it shows only
		// with that panel.
		GameObject pause = Make("GamePause"), failed = Make("LevelFailed"), complete = Make("LevelComplete");
		Text finalScore = Make("FinalScore", complete).AddComponent<Text>();
		pause.SetActive(false);
		failed.SetActive(false);
		complete.SetActive(false);
		// The box centred at (100,-0.5,0) with size 300x1x100 has its top at y 0 and spans x
		// -50..250, covering all five starts at x 0..200.
		Add<BoxCollider>(Make("Ground", null, 100f, -0.5f), 300f, 1f, 100f);

		// A controller 2 high centred at y 1 rests with its bottom exactly on the ground's top.
		GameObject player = Make("First Person Controller", null, 0f, 1f, 0f, "Player");
		Add<CharacterController>(player, 1f, 2f, 1f);
		GameObject shepherd = Make("GermanShephered", player, 0f, 1f, 0f, "GermanShephered");
		// The centre offset puts the box 0.8 ahead of the dog in z, where it meets the sacks.
		Add<BoxCollider>(shepherd, 0.8f, 1f, 0.6f).center = new Vector3(0f, 0f, 0.8f);
		shepherd.AddComponent<Animation>();
		Arrow arrow = Make("Arrow", player, 0f, 3f, 0f).AddComponent<Arrow>();
		shepherd.AddComponent<DogCollider>().Arrowpoint = arrow.gameObject;
		Dog dog = player.AddComponent<Dog>();
		dog.moveJoystickObject = joystick;
		dog.BearObject = shepherd;
		dog.speed = 5f;
		dog.jumpSpeed = 6f;
		dog.runSpeed = 9f;

		GameObject levels = Make("Levels"), starts = Make("StartLevels");
		int[] levelBags = { 2, 2, 3, 3, 4 };
		Transform[][] targets = new Transform[5][];
		for (int k = 0; k < 5; k++)
		{
			// Levels lie 50 apart, e.g. level 3 (k = 2) at x 100, each with its start point at the
			// same x.
			float x = 50f * k;
			Make("Start" + (k + 1), starts, x, 1f);
			GameObject level = Make("Level" + (k + 1), levels);
			// The trigger placement sits at z -5 and the sacks at z 5, 10, 15 and so on, on
			// opposite sides of the start.
			GameObject placement = Make("Placement", level, x, 1f, -5f);
			Add<BoxCollider>(placement, 4f, 2f, 2f).isTrigger = true;
			BagCollecting collecting = placement.AddComponent<BagCollecting>();
			collecting.Arrowpoint = arrow.gameObject;
			collecting.Placement = placement;
			collecting.Germanshephered = shepherd;
			collecting.scoreText = score;
			collecting.finalScoreText = finalScore;
			collecting.levelCompleted = complete;
			collecting.levelBags = levelBags;
			// Targets alternate sack and placement: for level 1 they are [sack1, placement, sack2,
			// placement].
			targets[k] = new Transform[levelBags[k] * 2];
			for (int j = 0; j < levelBags[k]; j++)
			{
				GameObject sack = Make("GrainSack", level, x, 0.5f, 5f * (j + 1), "GrainSack");
				Add<BoxCollider>(sack);
				sack.AddComponent<BagCollider>();
				targets[k][2 * j] = sack.transform;
				targets[k][2 * j + 1] = placement.transform;
			}
			// Every level starts inactive.
			level.SetActive(false);
		}
		arrow.targetBag = targets[0];
		arrow.targetBagLevel2 = targets[1];
		arrow.targetBagLevel3 = targets[2];
		arrow.targetBagLevel4 = targets[3];
		arrow.targetBagLevel5 = targets[4];

		GameObject controller = Make("GameController");
		// One time limit in seconds per level; the same array goes to both controllers below.
		float[] levelTime = { 60f, 60f, 50f, 50f, 40f };
		GameControllerScript game = controller.AddComponent<GameControllerScript>();
		game.hudcamera = cam;
		game.joystick = joystick;
		game.lifebar = lifebar;
		game.yellowbar = Art("yellowbar");
		game.redbar = Art("redbar");
		game.LevelFailed = failed;
		game.LevelComplete = complete;
		game.levels = levels;
		game.Shephered = player;
		game.StartLevels = starts;
		game.timecount = 1f;
		game.levelTime = levelTime;
		UIControllerGamePaly ui = controller.AddComponent<UIControllerGamePaly>();
		ui.GamePause = pause;
		ui.levels = levels;
		ui.levelCompleted = complete;
		ui.Shephered = player;
		ui.StartLevels = starts;
		ui.GameControllerobj = controller;
		ui.levelTime = levelTime;
		controller.AddComponent<ExitModeScript>();
	}
}

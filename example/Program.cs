// The start: plays Unity's part. Scene builds what the editor's scene holds and fills the inspector
// fields, as a scene load does; Main runs frames of 1/60 s from commands typed one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A new Scene resets the engine first, so creating a second Scene removes every object of the
/// first. Do and Status reach the built objects through these fields.
/// </summary>
public class Scene {
	/// <summary>
	/// Run turns seconds into frames with this step: "wait 0.5" gives 0.5 / (1/60) = 30 frames.
	/// </summary>
	public const float Frame = 1f / 60;
	/// <summary>
	/// Do returns this text for an empty line, an unknown word or an argument its guards reject;
	/// mode N picks one of the three materials set in the constructor.
	/// </summary>
	public const string Commands = "commands: mode N (0 Classic, 1 Blue, 2 Violet), play, pause, resume, retry, menu, " +
		"leaderboard, achievements, escape, wait S, left S, right S (S seconds)";

	public Game game;
	public InterfaceManager screens;
	public leaderboad board;
	public RectTransform ui, menu, rotator;
	public Text timer, fps, timeText, bestText;
	public Image[] hearts;
	public Image vignette;
	public Transform cameraHolder;

	public Scene() {
		// Engine.Reset must come first. It drops every object, coroutine and pref and seeds the
		// generator again, so the same commands give the same run.
		Engine.Reset();
		Screen.width = 800;
		Screen.height = 480;

		// The x and y given to Panel are world positions, because Panel sets the parent before the
		// position.
		ui = Panel("UI", null, 0, 0, 800, 480);
		ui.gameObject.AddComponent<Shaker>();
		vignette = Panel("Vignette", ui, 400, 240, 800, 480).gameObject.AddComponent<Image>();
		vignette.color = new Color(0, 0, 0, 0);
		fps = Panel("FPS", ui, 740, 465, 120, 30).gameObject.AddComponent<Text>();
		fps.gameObject.AddComponent<FPS>();

		menu = Panel("MenuPanel", ui, 400, 240, 400, 300);
		rotator = Panel("Logo", menu, 400, 330, 80, 80);
		rotator.gameObject.AddComponent<UIRotator>().speed = 45;
		var top = Panel("GameTop", ui, 400, 450, 800, 60);
		timer = Panel("Timer", top, 400, 450, 200, 40).gameObject.AddComponent<Text>();
		var bottom = Panel("GameHearts", ui, 400, 35, 300, 70);
		// Three hearts, Heart0 to Heart2, sit at x 340, 400 and 460; Status reads each one's
		// alpha.
		hearts = Enumerable.Range(0, 3).Select(i => Panel("Heart" + i, bottom, 340 + 60 * i, 35, 50, 50).gameObject.AddComponent<Image>()).ToArray();
		var death = Panel("_DeathBG", ui, 400, 240, 500, 300);
		timeText = Panel("TimeText", death, 400, 280, 400, 40).gameObject.AddComponent<Text>();
		bestText = Panel("BestText", death, 400, 200, 400, 40).gameObject.AddComponent<Text>();

		screens = new GameObject("InterfaceManager").AddComponent<InterfaceManager>();
		// The group names must match ActiveScreen's names, because InterfaceManager looks groups
		// up by ActiveScreen.ToString() and starts on Menu.
		screens._Groups = new[] {
			Group("Menu", Slide(menu, TweenDirection.Left)),
			Group("Tutorial", Slide(Panel("TutorialPanel", ui, 400, 240, 600, 300), TweenDirection.Right)),
			Group("Game", Slide(top, TweenDirection.Up), Slide(bottom, TweenDirection.Down)),
			Group("Pause", Slide(Panel("PausePanel", ui, 400, 240, 400, 300), TweenDirection.Right)),
			Group("Death", Slide(death, TweenDirection.Right))
		};

		// Game is built with an AudioSource. Its fields below are all filled before the
		// constructor's single frame, since AddComponent runs no Awake or Start.
		game = new GameObject("Game", typeof(AudioSource)).AddComponent<Game>();
		game._QualitySettings = new QualitySettings { _Material = Art<Material>("TubeMaterial") };
		game._UISettings = new UISettings { _TimerText = timer, _HealthImages = hearts, _Vignette = vignette };
		game._AudioSettings = new AudioSettings { _Sounds = new[] { Art<AudioClip>("Hit1"), Art<AudioClip>("Hit2") } };
		game._ModeSettings = new ModeSettings { _Materials = new[] { Art<Material>("Classic"), Art<Material>("Blue"), Art<Material>("Violet") } };
		cameraHolder = new GameObject("CameraHolder").transform;
		// The camera carries a plain Collider, which counts as the point at its transform. When
		// that point lies inside an obstacle's box, the obstacle's behaviours get OnTriggerEnter.
		// The camera sits 0.5 below its holder.
		var camera = new GameObject("Camera", typeof(Collider)).transform;
		camera.tag = "MainCamera";
		camera.parent = cameraHolder;
		camera.localPosition = new Vector3(0, -0.5f, 0);
		game._CameraHolder = cameraHolder;
		// There are two obstacles: HalfWall with weight 2.5 and thickness 2, and ThickHalfWall
		// with weight 1.5 and thickness 4.
		game._Obstacles = new[] { Obstacle("HalfWall", 2.5f, 2), Obstacle("ThickHalfWall", 1.5f, 4) };

		board = new GameObject("leaderboad").AddComponent<leaderboad>();
		// This one frame runs Awake and Start of every component, so the first printed Status
		// already shows the starting screen.
		Engine.RunFrame(Frame);
	}

	static RectTransform Panel(string name, Transform parent, float x, float y, float width, float height) {
		var panel = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
		panel.parent = parent;
		panel.position = new Vector3(x, y, 0);
		panel.rect = new Rect(0, 0, width, height);
		return panel;
	}

	static TweenItem Slide(RectTransform panel, TweenDirection direction) =>
		new TweenItem { transform = panel, direction = direction, padding = 10, speed = 0.4f };

	static TweenGroup Group(string name, params TweenItem[] tweens) => new TweenGroup { name = name, tweens = tweens };

	// Missing art: a blank placeholder with a name.
	static T Art<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

	// Blocks the half of the tube on its +x side; y runs along the tube once Game stands it up.
	static ObstacleInfo Obstacle(string name, float chance, float thickness) {
		var prefab = new GameObject(name, typeof(BaseObstacle), typeof(MeshRenderer), typeof(BoxCollider));
		var box = prefab.GetComponent<BoxCollider>();
		// In local space the box spans x 0 to 1, y plus or minus half the thickness (plus or minus
		// 2 for ThickHalfWall), and z -1 to 1.
		box.center = new Vector3(0.5f, 0, 0);
		box.size = new Vector3(1, thickness, 2);
		// The prefab itself stays inactive, so it gets no messages, triggers nothing and is left
		// out of Status's obstacle count; spawned copies are switched on.
		prefab.SetActive(false);
		return new ObstacleInfo { prefab = prefab, chance = chance };
	}

	// Frames for that many seconds, holding mouse button 0 at x, or nothing.
	public void Run(float seconds, bool hold = false, float x = 0) {
		Input.mouseButton0 = hold;
		// Only x steers; y is always half the screen height.
		Input.mousePosition = new Vector3(x, Screen.height / 2, 0);
		// Time is rounded to whole frames: 0.5 s gives 30 frames, and anything under half a frame
		// gives none.
		for(int i = (int)Math.Round(seconds / Frame); i > 0; i--) Engine.RunFrame(Frame);
		// The button is released after the last frame, so later commands start with it up.
		Input.mouseButton0 = false;
	}

	public string Do(string line) {
		// Runs of spaces are dropped, so an empty line has no words and falls to the default case.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float n = -1;
		// A failed TryParse sets n to 0, so n is put back to -1; otherwise "mode x" would select
		// mode 0 and "wait x" would run. Any word count other than two also leaves n at -1.
		if(words.Length == 2 && !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out n)) n = -1;
		try {
			switch(words.Length == 0 ? "" : words[0]) {
				// The guards let through only modes 0, 1 and 2 and non-negative seconds; "mode 3"
				// or "wait -1" gives the command list.
				case "mode" when n == 0 || n == 1 || n == 2: game.GameMode = (int)n; break;
				case "play": game.StartGame(); break;
				case "pause": game.PauseGame(); break;
				case "resume": game.ResumeGame(); break;
				case "retry": game.RetryGame(); break;
				case "menu": game.SelectMenu(); break;
				case "leaderboard": board.ShowLeaderboad(); break;
				case "achievements": board.ShowAchievements(); break;
				case "escape":
					// Escape is down for exactly one frame and then cleared, so GetKeyDown sees it
					// once.
					Input.keyDown = KeyCode.Escape;
					Engine.RunFrame(Frame);
					Input.keyDown = KeyCode.None;
					break;
				case "wait" when n >= 0: Run(n); break;
				// Left holds at x 200, a quarter of the width; right holds at 600.
				case "left" when n >= 0: Run(n, true, Screen.width / 4); break;
				case "right" when n >= 0: Run(n, true, Screen.width * 3 / 4); break;
				default: return Commands;
			}
		}
		catch(Exception e) {
			// As a button's handler in Unity: printed, and the game goes on.
			Console.WriteLine(e);
		}
		// Status follows every accepted command, even one whose call threw.
		return Status();
	}

	public string Status() {
		// Hearts print their alpha with one decimal, joined by "/", e.g. "1.0/1.0/0.0". The
		// obstacle count includes only active BaseObstacle components.
		var line = string.Format(CultureInfo.InvariantCulture, "screen={0} timer={1} hearts={2} fps={3} obstacles={4}",
			screens.GetCurrentScreen(), timer.text, string.Join("/", hearts.Select(h => h.color.a.ToString("0.0", CultureInfo.InvariantCulture))),
			fps.text, UnityEngine.Object.FindObjectsOfType<BaseObstacle>().Length);
		// The time and best texts are appended after " | " only on the Death screen.
		return screens.GetCurrentScreen() == ActiveScreen.Death ? line + " | " + timeText.text + " " + bestText.text : line;
	}
}

public static class Program {
	public static void Main() {
		bool quit = false;
		// Application.Quit sets quit, and the loop then stops after printing that line's status;
		// it also stops earlier at the end of input.
		Application.quitting += () => quit = true;
		var scene = new Scene();
		// This is the state before any command.
		Console.WriteLine(scene.Status());
		string line;
		while(!quit && (line = Console.ReadLine()) != null) Console.WriteLine(scene.Do(line));
	}
}

// Does Unity's part for the game: holds its two scenes as code, runs the frames and takes typed input, a line a frame.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Player {
	public static LoadingScreen loading;
	public static Transform flashy, shark;
	public static GameLogics logic;
	public static TurnLightOnOff lamp;
	public static GameOver over;

	/// <summary>
	/// Each console line is one command; the loop ends at end of input, where ReadLine gives null.
	/// </summary>
	static void Main() {
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Line(line);
	}

	public static void Start() {
		// The array order sets the level numbers, so Title is level 0 and SceneOne is level 1;
		// LoadLevel by name finds its index in this array.
		Engine.scenes = new (string, Action)[] { ("Title", Title), ("SceneOne", SceneOne) };
		Engine.Load(0);
		Show();
	}

	public static void Line(string line) {
		// An empty line gives an empty array, so w[0] throws and the usage text is printed.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		try {
			switch (w[0]) {
			case "left":
				// These are screen pixels: Camera.ScreenToWorldPoint maps 800 450 to the camera
				// centre and 1250 900 to world (5, 5). A missing or bad number throws before
				// anything is set.
				Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
				Input.buttons[0] = true;
				break;
			case "right": Input.buttons[1] = true; break;
			case "key": Input.key = Enum.Parse<KeyCode>(w[1]); break;
			// A count of zero or less runs no frame but still prints the state.
			case "wait": frames = w.Length > 1 ? int.Parse(w[1]) : 1; break;
			default: throw new FormatException();
			}
		} catch (Exception) {
			Console.WriteLine("lines: left X Y | right | key R | wait [N]");
			return;
		}
		// Frame clears the buttons and the key at its end, so a click or key lasts only the first
		// of these frames, while the mouse position stays.
		for (; frames > 0; frames--) Engine.Frame();
		Show();
	}

	static void Show() {
		// This runs after the frames, so a load requested in the last frame already shows in the
		// scene name.
		Console.WriteLine(Engine.scenes[Application.loadedLevel].name + (loading.guiTexture.enabled ? ", loading screen shows" : ""));
		// the scene shows from its first frame on, once GameLogics has started
		if (Application.loadedLevel == 0 || logic.scoreText.text == null) return;
		// Any enabled colour other than green or red prints as black.
		var fill = !logic.fill.enabled ? "hidden" : logic.fill.color == Color.green ? "green" : logic.fill.color == Color.red ? "red" : "black";
		Console.WriteLine($"score {logic.scoreText.text} | {logic.highScoreText.text} | hunger {logic.slider.value:F2} {fill} | lights {lamp.firstLight.intensity} {lamp.secondLight.intensity}");
		Console.WriteLine($"Flashy {flashy.position} {over.animator.runtimeAnimatorController.name} {over.sr.sprite.name} | shark {shark.position}" + (over.RestartRenderer.enabled ? " | restart" : ""));
		Console.WriteLine("fishes" + string.Concat(Engine.objects.Where(o => o.tag == "SmallerFish").Select(o => " " + o.transform.position)));
	}

	static void Title() {
		new GameObject("Title").AddComponent<GoToLevel2>();
		loading = new GameObject("Loading").AddComponent<LoadingScreen>();
		loading.texture = new Texture2D { name = "Loading" };
	}

	/// <summary>
	/// These controllers carry only a name, which Show prints and the tests compare.
	/// </summary>
	static RuntimeAnimatorController Controller(string name) { return new RuntimeAnimatorController { name = name }; }

	/// <summary>
	/// Every reference the scripts use is set here, before Load sends Awake.
	/// </summary>
	static void SceneOne() {
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

		var fish = new GameObject("Flashy") { tag = "Player" };
		flashy = fish.transform;
		// A touch means the centres are closer than the sum of the radii: under 0.8 with a small
		// fish (0.3), or under 1.5 with the shark (1).
		fish.AddComponent<Collider2D>().radius = 0.5f;
		// TurnLightOnOff and GameOver share this renderer, and the scripts below share the
		// animator, so a change made by one is seen by the others and by Show.
		var sr = fish.AddComponent<SpriteRenderer>();
		sr.sprite = new Sprite { name = "Flashy" };
		var anim = fish.AddComponent<Animator>();
		fish.AddComponent<MovementFlashy>();
		var eat = fish.AddComponent<CollidingOtherFishes>();
		// AudioSource.Play prints the object's name, so Bite and Click are the words the tests
		// look for.
		eat.bite = new GameObject("Bite").AddComponent<AudioSource>();
		eat.anime = anim;
		eat.flashyDead = Controller("FlashyDead");
		lamp = fish.AddComponent<TurnLightOnOff>();
		lamp.firstLight = new GameObject("Light").AddComponent<Light>();
		lamp.secondLight = new GameObject("Light 2").AddComponent<Light>();
		lamp.sr = sr;
		lamp.anime = anim;
		lamp.audioSource = new GameObject("Click").AddComponent<AudioSource>();
		lamp.flashyDark = Controller("FlashyDark");
		lamp.flashyLight = Controller("FlashyLight");
		lamp.flashyBite = Controller("FlashyBite");
		lamp.LightedFish = new Sprite { name = "LightedFish" };

		logic = new GameObject("GameLogics").AddComponent<GameLogics>();
		logic.scoreText = new GameObject("Score").AddComponent<GUIText>();
		logic.highScoreText = new GameObject("High Score").AddComponent<GUIText>();
		logic.slider = new GameObject("Hunger").AddComponent<Slider>();
		logic.fill = new GameObject("Fill").AddComponent<Image>();

		over = new GameObject("GameOver").AddComponent<GameOver>();
		over.sr = sr;
		over.animator = anim;
		over.RestartRenderer = new GameObject("Restart").AddComponent<SpriteRenderer>();
		over.RestartRenderer.enabled = false;
		over.hungryDead = new Sprite { name = "HungryDead" };

		// the prefab is not in the running scene
		var small = new GameObject("SmallFish") { tag = "SmallerFish" };
		// The constructor listed the prefab, so it is taken out and gets no messages or
		// collisions. Its scripts never wake, so the copies Instantiate makes still have Awake and
		// Start to run.
		Engine.objects.Remove(small);
		small.AddComponent<FishMovement>();
		small.AddComponent<Collider2D>().radius = 0.3f;
		new GameObject("Spawn").AddComponent<SmallFishesSpawn>().smallFish = small;

		var s = new GameObject("Shark") { tag = "Shark" };
		shark = s.transform;
		s.AddComponent<MovementShark>().flashy = flashy;
		s.AddComponent<Collider2D>().radius = 1;
	}
}

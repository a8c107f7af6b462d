/*
 * Drives the game through Player.Line, one console command at a time, and checks what the scripts
 * and the engine stubs leave behind. The constructor sends console output into a StringWriter, so
 * printed sound lines can be searched, and calls FreshRun. FreshRun destroys the last scene,
 * clears the static state and restarts at the title with no saved prefs. Helpers chain commands
 * into common situations, and the frame counts in the asserts assume that each frame lasts a fixed
 * 1/60 s.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// one class, so one test at a time: the scripts keep state in statics
public class GameTests {
	/// <summary>
	/// This collects everything printed during the whole test, for the sound checks.
	/// </summary>
	StringWriter output = new StringWriter();

	public GameTests() {
		Console.SetOut(output);
		FreshRun(true);
	}

	// the old scene destroyed, then the statics as a fresh run of the program has them, at the title
	static void FreshRun(bool noPrefs = false) {
		// Destroy sets each object's death time to now, so the Frame that follows removes them all
		// once time advances.
		Engine.objects.ForEach(o => UnityEngine.Object.Destroy(o));
		Engine.Frame();
		// Only the constructor deletes the saved prefs, so a later FreshRun in the same test keeps
		// the high score written before it.
		if (noPrefs) File.Delete("PlayerPrefs.txt");
		// Every static field of the game's assembly is cleared, and value-type fields take their
		// default.
		foreach (var f in typeof(GameLogics).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			f.SetValue(null, null);
		// The cached prefs are dropped, so the next read comes from the file again.
		typeof(PlayerPrefs).GetField("prefs", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		Time.time = 0;
		Player.Start();
	}

	static void Play(params string[] lines) { foreach (var l in lines) Player.Line(l); }
	static GameObject[] Fishes() { return Engine.objects.Where(o => o.tag == "SmallerFish").ToArray(); }
	static string Shown() { return Player.over.animator.runtimeAnimatorController.name; }
	/// <summary>
	/// The left click leaves the title, and twenty SceneOne frames pass before the right click; the
	/// light test shows that a right click on the sixteenth frame is ignored.
	/// </summary>
	static void LightOn() { Play("left 800 450", "wait 20", "right"); }

	static void EatThenGetCaught() {
		LightOn();
		// Placing the first fish on Flashy gets it eaten on the next frame, and the 450 frames
		// that follow give the shark time to end the game.
		Fishes()[0].transform.position = Player.flashy.position;
		Play("wait 450");
	}

	[Fact]
	public void ClickOnTitleShowsLoadingScreenAndLoadsSceneOne() {
		Play("wait 5");
		Assert.Equal(0, Application.loadedLevel);
		Play("right");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Player.loading.guiTexture.enabled);
		Assert.Single(Engine.objects, o => o.GetComponent<LoadingScreen>() == Player.loading);
		Play("wait");
		Assert.False(Player.loading.guiTexture.enabled);
	}

	[Fact]
	public void FlashySwimsToTheClickAndStaysOnScreen() {
		Play("left 800 450", "left 1250 900");
		// The second click maps to world (5, 5), so one step of 4.5/60 goes along the diagonal and
		// x is that step over √2; facing 45° gives z = sin(22.5°).
		Assert.Equal(4.5f / 60, Player.flashy.position.x * Math.Sqrt(2), 4);
		Assert.Equal(Math.Sin(Math.PI / 8), Player.flashy.rotation.z, 4);
		Play("wait 200");
		Assert.InRange(5 - Player.flashy.position.x, 0.7f, 0.8f);
		Play("left 3000 -1000", "wait 300");
		// The target maps to about (24.4, -16.1), but Flashy stops at x 8.2 and y -4.5.
		Assert.Equal(new Vector3(8.2f, -4.5f, 0), Player.flashy.position);
	}

	[Fact]
	public void RightClickTurnsTheLightOnAndOff() {
		Play("left 800 450", "wait 15", "right");
		Assert.False(TurnLightOnOff.IsLightOn);
		Play("wait 5", "right");
		Assert.Equal(16, Player.lamp.firstLight.intensity + Player.lamp.secondLight.intensity);
		Assert.Contains("sound: Click", output.ToString());
		Assert.Equal("FlashyLight", Shown());
		Play("wait 10", "right", "wait");
		Assert.Equal(0, Player.lamp.firstLight.intensity + Player.lamp.secondLight.intensity);
		Assert.Equal("FlashyDark", Shown());
	}

	[Fact]
	public void LitFlashyEatsATouchingFishAndHungerStopsAt100() {
		LightOn();
		Play("wait 150");
		var fish = Fishes()[0];
		fish.transform.position = Player.flashy.position;
		float hunger = GameLogics.Hunger;
		Play("wait");
		// Eating adds 20, and each frame takes 0.15 away.
		Assert.Equal(hunger + 20 - 0.15f, GameLogics.Hunger, 3);
		Assert.False(fish);
		Assert.Contains("sound: Bite", output.ToString());
		Play("wait");
		Assert.Equal("1", Player.logic.scoreText.text);
		Assert.Equal("FlashyBite", Shown());
		Fishes()[0].transform.position = Player.flashy.position;
		Play("wait 2");
		// Hunger ends at 100 less one frame's fall of 0.15, not above it.
		Assert.Equal(100 - 0.15f, GameLogics.Hunger, 3);
	}

	[Fact]
	public void NothingIsEatenWithTheLightOff() {
		Play("left 800 450", "wait");
		var fish = Fishes()[0];
		fish.transform.position = Player.flashy.position;
		Play("wait 2");
		Assert.Equal(0, GameLogics.Score);
		Assert.True(fish);
	}

	[Fact]
	public void SmallFishesSpawnSwimAndLeave() {
		Play("left 800 450", "wait 2");
		var first = Fishes().Single();
		var p = first.transform.position;
		// The fish spawned at x ±10 and has moved one step of 1.5/60; z is 10 while the light is
		// off and 0 once it is on.
		Assert.Equal(10 - 1.5f / 60, Math.Abs(p.x), 4);
		Assert.Equal(p.x > 0, first.transform.rotation.y >= 0.8f);
		Assert.InRange(p.y, -4.5f, 4.5f);
		Assert.Equal(10, p.z);
		Play("wait 58");
		Assert.Equal(2, Fishes().Length);
		Play("wait 20", "right");
		Assert.Equal(0, first.transform.position.z);
		Play("wait 10", "right", "wait 1200");
		Assert.False(first);
		Assert.InRange(Fishes().Length, 20, 22);
		Assert.All(Fishes(), f => Assert.Equal(10, f.transform.position.z));
	}

	[Fact]
	public void SharkChasesLitFlashyAndEndsTheGame() {
		Play("left 800 450", "wait");
		Assert.Equal(new Vector3(Player.shark.position.x, 0, 10), Player.shark.position);
		// The shark starts at x ±25, y 0, z 10, and once the light is on it closes in by 4.5/60 a
		// frame.
		Assert.Equal(25, Math.Abs(Player.shark.position.x));
		Play("wait 20", "right");
		float x = Math.Abs(Player.shark.position.x);
		Play("wait");
		Assert.Equal(x - 4.5f / 60, Math.Abs(Player.shark.position.x), 4);
		Play("wait 320");
		Assert.True(GameOver.IsGameOver);
		Assert.Equal("FlashyDead", Shown());
		Assert.Contains("sound: Bite", output.ToString());
		Assert.All(Fishes(), f => Assert.Equal(10, f.transform.position.z));
	}

	[Fact]
	public void HungerFallsFlashesAndStarvesFlashy() {
		Play("left 800 450", "wait");
		Assert.Equal(100 - 0.15f, Player.logic.slider.value, 3);
		Assert.Equal(Color.green, Player.logic.fill.color);
		Play("wait 450");
		var colors = Enumerable.Range(0, 20).Select(i => { Play("wait"); return Player.logic.fill.color; }).Distinct();
		Assert.Equal(new[] { Color.black, Color.red }, colors.OrderBy(c => c.r));
		Play("wait 200");
		float hunger = GameLogics.Hunger;
		Play("wait");
		Assert.Equal(hunger - 0.025f, GameLogics.Hunger, 3);
		Play("wait 200");
		Assert.True(GameOver.IsGameOver);
		Assert.False(Player.logic.fill.enabled);
		Assert.False(Player.over.animator.enabled);
		Assert.Equal("HungryDead", Player.over.sr.sprite.name);
		Play("wait 200");
		Assert.Equal(5, Player.flashy.position.y);
	}

	[Fact]
	public void GameOverKeepsTheBestScoreBetweenRuns() {
		EatThenGetCaught();
		Assert.Equal("High Score: 1", Player.logic.highScoreText.text);
		Assert.Equal(0, Player.lamp.firstLight.intensity);
		Assert.True(Player.over.RestartRenderer.enabled);
		Assert.Equal(-4, Player.flashy.position.y);
		FreshRun();
		Play("left 800 450", "wait 900");
		Assert.True(GameOver.IsGameOver);
		// The second run ends without any eating, yet the saved score of 1 still shows.
		Assert.Equal("High Score: 1", Player.logic.highScoreText.text);
	}

	[Fact]
	public void RAfterGameOverRestartsSceneOne() {
		Play("left 800 450", "key R");
		var flashy = Player.flashy;
		EatThenGetCaught();
		// R before game over leaves Flashy in place; R after it destroys the old objects and
		// resets the counters.
		Assert.Same(flashy, Player.flashy);
		Play("key R");
		Assert.Equal(0, GameLogics.Score);
		Assert.Equal(100, GameLogics.Hunger);
		Assert.False(TurnLightOnOff.IsLightOn);
		Assert.False(GameOver.IsGameOver);
		Assert.False(flashy);
	}
}

/*
 * Drives the game through Scene commands and timed runs, one test per game job, and checks
 * screens, tube, obstacles, hearts, timer, saved bests and console output. Play, RunUntil and
 * Capture are the shared harness: Play starts a run, RunUntil steps frames until a condition
 * holds, and Capture collects console output. Engine state, PlayerPrefs and the connection state
 * are static and carry over from test to test, so some tests set that state first.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each job the game does, each through the example's Scene and its commands.
public class JobTests {
	/// <summary>
	/// Each call swaps in a fresh writer, so output from earlier calls is not in the returned log.
	/// </summary>
	static StringWriter Capture() {
		var log = new StringWriter();
		Console.SetOut(log);
		return log;
	}

	/// <summary>
	/// Starts a run through the same commands a player would use: pick the mode, then play.
	/// </summary>
	static Scene Play(int mode) {
		var s = new Scene();
		s.Do("mode " + mode);
		s.Do("play");
		return s;
	}

	/// <summary>
	/// Steps one Scene.Frame at a time, capped at 60 * 120 = 7200 steps, so the test fails at the
	/// final assert instead of looping forever.
	/// </summary>
	static void RunUntil(Scene s, Func<bool> done) {
		for(int i = 0; i < 60 * 120 && !done(); i++) s.Run(Scene.Frame);
		Assert.True(done());
	}

	static BaseObstacle[] Obstacles() => UnityEngine.Object.FindObjectsOfType<BaseObstacle>();

	static Mesh Tube() => GameObject.Find("_TubeMesh").GetComponent<MeshFilter>().mesh;

	/// <summary>
	/// Positions are read as screen coordinates, so anything outside the 0..width by 0..height
	/// rectangle counts as off screen.
	/// </summary>
	static bool OffScreen(Transform t) => t.position.x < 0 || t.position.x > Screen.width || t.position.y < 0 || t.position.y > Screen.height;

	// The holder's roll about its direction of travel, in degrees.
	static float Roll(Scene s) {
		// Builds the same facing with world up and no roll, then expresses the holder's up vector
		// in that frame; with no roll it stays (0, 1, 0) and atan2(0, 1) gives 0.
		Quaternion q = s.cameraHolder.rotation;
		Vector3 up = Quaternion.Inverse(Quaternion.LookRotation(q * Vector3.forward, Vector3.up)) * (q * Vector3.up);
		return Mathf.Atan2(-up.x, up.y) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// Wraps a change in angle into [-180, 180); the + 540 keeps the value positive before the
	/// second %. From 170 to -170: -340 % 360 = -340, + 540 = 200, % 360 = 200, - 180 = 20.
	/// </summary>
	static float Turned(float from, float to) => ((to - from) % 360 + 540) % 360 - 180;

	[Fact]
	public void MenuIsOnAndGooglePlayConnectsAtStart() {
		// Set before the Scene is built, so the final assert shows that startup itself connects.
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		var s = new Scene();
		Assert.Equal(ActiveScreen.Menu, s.screens.GetCurrentScreen());
		Assert.False(OffScreen(s.menu));
		// Every group other than the Menu starts with all its tweens parked off screen.
		Assert.All(new[] { "Tutorial", "Game", "Pause", "Death" }.SelectMany(n => s.screens.GetGroup(n).tweens), t => Assert.True(OffScreen(t.transform)));
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
	}

	[Fact]
	public void PlayBuildsTheRun() {
		var s = Play(1);
		Assert.Equal(10 * 24 * 13, Tube().vertices.Length);
		Assert.NotEmpty(Obstacles());
		Assert.All(Obstacles(), o => Assert.Equal("Blue", o.renderer.material.name));
		// Obstacles spawn more than 60 units from the origin.
		Assert.All(Obstacles(), o => Assert.True(o.transform.position.magnitude > 60));
		// Alpha 0.5 is a heart that is still full; a hit drops it to 0.1.
		Assert.All(s.hearts, h => Assert.Equal(0.5f, h.color.a));
		s.Run(0.5f);
		Assert.True(s.vignette.color.a > 0.9f);
		Assert.Equal(ActiveScreen.Game, s.screens.GetCurrentScreen());
		Assert.All(s.screens.GetGroup("Game").tweens, t => Assert.False(OffScreen(t.transform)));
		Assert.True(OffScreen(s.menu));
	}

	[Fact]
	public void FlyingFollowsTheSplineSteersGrowsTheTubeAndBringsWaves() {
		var s = Play(0);
		s.Run(1);
		Vector3 from = s.cameraHolder.position;
		s.Run(0.5f);
		// Over 0.5 s the holder moves half its per-second speed, within 0.5 units.
		Assert.Equal(Settings._MovementSpeeds[0] / 2, Vector3.Distance(from, s.cameraHolder.position), 0.5);
		Assert.StartsWith("00:01:", s.timer.text);

		float roll = Roll(s);
		s.Do("right 0.5");
		// Steering right for 0.5 s rolls by minus half the rotate speed; steering left for as long
		// brings the roll back.
		Assert.Equal(-Settings._RotateSpeeds[0] / 2, Turned(roll, Roll(s)), 0.5);
		s.Do("left 0.5");
		Assert.Equal(0, Turned(roll, Roll(s)), 0.5);

		// The first segment comes after 3 s, then one every interval; from the third on, the oldest drops.
		int rings = Tube().vertices.Length;
		// Play time so far is 1 + 0.5 + 0.5 + 0.5 = 2.5 s, so this step reaches 3.1 s, just past
		// the first segment, which adds 10 * 13 vertices.
		s.Run(3.1f - 2.5f);
		Assert.Equal(rings + 10 * 13, Tube().vertices.Length);
		s.Run(Settings._TimerIntervals[0]);
		Vector3 first = Tube().vertices[0];
		Assert.Equal(rings + 20 * 13, Tube().vertices.Length);
		s.Run(Settings._TimerIntervals[0]);
		// The count stays the same from the third segment on, and vertex 0 has moved, because the
		// oldest segment was dropped.
		Assert.Equal(rings + 20 * 13, Tube().vertices.Length);
		Assert.True(Vector3.Distance(first, Tube().vertices[0]) > 10);

		// A wave comes with the _ObstacleCounter-th segment, and no sooner.
		int before = Obstacles().Length;
		s.Run(3 + Settings._TimerIntervals[0] * (Settings._ObstacleCounter - 1) - 5.3f);
		Assert.Equal(before, Obstacles().Length);
		// The step before this one stays short of the wave's segment, and this 0.4 s carries past
		// it; one more interval adds no obstacles.
		s.Run(0.4f);
		int wave = Obstacles().Length;
		Assert.True(wave > before);
		s.Run(Settings._TimerIntervals[0]);
		Assert.Equal(wave, Obstacles().Length);
	}

	[Fact]
	public void AHitShakesDimsAHeartAndCostsOneLife() {
		var s = Play(0);
		var log = Capture();
		// Hearts dim from the last one, so the first hit changes hearts[2].
		RunUntil(s, () => s.hearts[2].color.a != 0.5f);
		Assert.Equal(new[] { 0.5f, 0.5f, 0.1f }, s.hearts.Select(h => h.color.a));
		Assert.Equal(Settings._VignetteHitColor, s.vignette.color);
		// A UI position away from zero shows the shake.
		Assert.NotEqual(Vector3.zero, s.ui.position);
		Assert.Contains("[sound] Hit", log.ToString());
		// Only the obstacle that was hit has its collider turned off.
		Assert.Single(Obstacles(), o => !o.collider.enabled);
	}

	[Fact]
	public void DeathShowsTimeAndBestPerModeAndSendsTheScore() {
		var s = Play(2);
		// A higher best for mode 0 must not affect mode 2, so bests are kept per mode.
		PlayerPrefs.SetFloat("_BestTime0", 999);
		var log = Capture();
		RunUntil(s, () => s.screens.GetCurrentScreen() == ActiveScreen.Death);
		Assert.Equal("TIME: " + s.timer.text, s.timeText.text);
		Assert.Equal("BEST: " + s.timer.text, s.bestText.text);
		Assert.Equal(s.timer.text, MyUtilities.StringUtils.FloatToTime(PlayerPrefs.GetFloat("_BestTime2")));
		Assert.Contains("to YOUR_LEADERBOARD_ID_VIOLET", log.ToString());
		Assert.Contains("unlock achievement_unstoppable", log.ToString());
		Assert.Contains("unlock achievement_this_is_mate..", log.ToString());
		Assert.Contains("increment achievement_never_gonna_give_you_up by 1", log.ToString());

		// 999 s is longer than any run here, so the stored best is kept and shown as 16:39:00 (16
		// * 60 + 39 = 999).
		PlayerPrefs.SetFloat("_BestTime2", 999);
		s.Run(1);
		s.Do("retry");
		RunUntil(s, () => s.screens.GetCurrentScreen() == ActiveScreen.Death);
		Assert.Equal("BEST: 16:39:00", s.bestText.text);
		Assert.Equal(999, PlayerPrefs.GetFloat("_BestTime2"));
	}

	[Fact]
	public void PauseHoldsTheTimerAndBothWaitForTheSlide() {
		var s = Play(0);
		// Pause is ignored while the Game slide is still running.
		s.Do("pause");
		Assert.Equal(ActiveScreen.Game, s.screens.GetCurrentScreen());
		Assert.False(s.screens.GetGroup("Game").AnimationCompleted());
		s.Run(1);
		Assert.True(s.screens.GetGroup("Game").AnimationCompleted());
		s.Do("pause");
		// Resume right after pausing is ignored for the same reason: the Pause slide has not
		// finished.
		s.Do("resume");
		Assert.Equal(ActiveScreen.Pause, s.screens.GetCurrentScreen());
		string held = s.timer.text;
		s.Run(1);
		// While paused, the timer text does not change.
		Assert.Equal(held, s.timer.text);
		s.Do("resume");
		Assert.Equal(ActiveScreen.Game, s.screens.GetCurrentScreen());
		s.Run(0.5f);
		Assert.NotEqual(held, s.timer.text);
	}

	[Fact]
	public void RetryWaitsForTheDeathScreenThenStartsAfresh() {
		var s = Play(2);
		RunUntil(s, () => s.screens.GetCurrentScreen() == ActiveScreen.Death);
		int atDeath = Obstacles().Length;
		// Retry is ignored until the Death screen has finished sliding in.
		s.Do("retry");
		Assert.Equal(ActiveScreen.Death, s.screens.GetCurrentScreen());
		s.Run(0.5f);
		s.Do("retry");
		s.Run(0.5f);
		Assert.Equal(ActiveScreen.Game, s.screens.GetCurrentScreen());
		Assert.StartsWith("00:00", s.timer.text);
		Assert.All(s.hearts, h => Assert.Equal(0.5f, h.color.a));
		// A new run brings at least one obstacle, never more than there were at death, and all of
		// them can be hit again.
		Assert.InRange(Obstacles().Length, 1, atDeath);
		Assert.All(Obstacles(), o => Assert.True(o.collider.enabled));
	}

	[Fact]
	public void MenuButtonAndEscapeGoToTheMenuAndEscapeThereQuits() {
		bool quit = false;
		// Quitting is seen through the application's quitting event.
		Application.quitting += () => quit = true;
		var s = Play(0);
		s.Run(1);
		s.Do("pause");
		s.Run(0.5f);
		s.Do("menu");
		s.Run(0.5f);
		Assert.Equal(ActiveScreen.Menu, s.screens.GetCurrentScreen());
		Assert.Null(GameObject.Find("_TubeMesh"));
		Assert.Empty(Obstacles());
		Assert.True(s.vignette.color.a < 0.1f);

		s.Do("play");
		s.Run(1);
		// Escape during a run goes back to the Menu instead of quitting; escape on the Menu, once
		// its slide is done, quits.
		s.Do("escape");
		Assert.Equal(ActiveScreen.Menu, s.screens.GetCurrentScreen());
		Assert.False(quit);
		s.Run(1);
		s.Do("escape");
		Assert.True(quit);

		// Escape on the Tutorial before any run: back to the Menu, with no tube to destroy.
		s = new Scene();
		s.screens.SwitchScreen(ActiveScreen.Tutorial);
		s.Run(0.5f);
		s.Do("escape");
		Assert.Equal(ActiveScreen.Menu, s.screens.GetCurrentScreen());
	}

	[Fact]
	public void LeaderboardsAndAchievementsShowWhenConnectedElseConnect() {
		// The connection is already up from earlier tests, so both commands open their UIs.
		var s = new Scene();
		var log = Capture();
		s.Do("leaderboard");
		s.Do("achievements");
		Assert.Contains("leaderboards UI", log.ToString());
		Assert.Contains("achievements UI", log.ToString());

		// When disconnected, the leaderboard command connects instead and opens no UI.
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		log = Capture();
		s.Do("leaderboard");
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
		Assert.DoesNotContain("UI", log.ToString());
	}

	[Fact]
	public void FpsColoursItsRateAndFpsCounterLabelsItAfterAnInterval() {
		var s = new Scene();
		Engine.RunFrame(1);
		// Two 0.25 s frames give 1 / 0.25 = 4 FPS, shown in red; 13 frames of 0.04 s give 25 FPS
		// in yellow; 31 Scene frames give 60 FPS in green.
		Engine.RunFrame(0.25f);
		Engine.RunFrame(0.25f);
		Assert.Equal("4.00 FPS", s.fps.text);
		Assert.Equal(Color.red, s.fps.color);
		for(int i = 0; i < 13; i++) Engine.RunFrame(0.04f);
		Assert.Equal("25.00 FPS", s.fps.text);
		Assert.Equal(Color.yellow, s.fps.color);
		s.Run(31 * Scene.Frame);
		Assert.Equal("60.00 FPS", s.fps.text);
		Assert.Equal(Color.green, s.fps.color);

		var counter = new GameObject("FPSCounter").AddComponent<FPSCounter>();
		// Three updates of 0.125 s draw no label; the fourth brings the total to 0.5 s and shows 1
		// / 0.125 = 8 FPS.
		for(int i = 0; i < 3; i++) counter.UpdateMe(0.125f);
		s.Run(Scene.Frame);
		Assert.Null(GUI.lastLabel);
		counter.UpdateMe(0.125f);
		s.Run(Scene.Frame);
		Assert.Equal("8.00 FPS", GUI.lastLabel);
	}

	[Fact]
	public void UIRotatorSpinsAtItsSpeed() {
		var s = new Scene();
		Quaternion q = s.rotator.localRotation;
		// For a turn about z, 2 * atan2(z, w) gives the angle in degrees; one second should add
		// 45, within 2.
		float before = 2 * Mathf.Atan2(q.z, q.w) * Mathf.Rad2Deg;
		s.Run(1);
		q = s.rotator.localRotation;
		Assert.Equal(45, Math.Abs(2 * Mathf.Atan2(q.z, q.w) * Mathf.Rad2Deg - before), 2);
	}

	[Fact]
	public void PlayerprefUtilsStoresBoolsAsOneAndZero() {
		new Scene();
		PlayerprefUtils.SetBool("on", true);
		PlayerprefUtils.SetBool("off", false);
		Assert.Equal(1, PlayerPrefs.GetInt("on"));
		Assert.Equal(0, PlayerPrefs.GetInt("off"));
		Assert.True(PlayerprefUtils.GetBool("on"));
		// A missing key returns the given default, false unless one is passed; a stored 0 reads as
		// false whatever the default.
		Assert.False(PlayerprefUtils.GetBool("missing"));
		Assert.True(PlayerprefUtils.GetBool("missing", true));
		Assert.False(PlayerprefUtils.GetBool("off", true));
	}

	[Fact]
	public void DelayedActionRunsOnceAfterItsDelay() {
		var s = new Scene();
		int runs = 0;
		s.game.StartCoroutine(CoroutineUtils.DelayedAction(0.5f, () => runs++));
		// After 0.4 s nothing has run; after 0.6 s the action has run once, and another second
		// does not run it again.
		s.Run(0.4f);
		Assert.Equal(0, runs);
		s.Run(0.2f);
		Assert.Equal(1, runs);
		s.Run(1);
		Assert.Equal(1, runs);
	}
}

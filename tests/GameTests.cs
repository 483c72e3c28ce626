using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;

// The game's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's jobs, played in the example's scene as the host and the player would.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Each Begin replaces this scene, and every helper below reads it, so a test must call Begin
	/// or Play before anything else.
	/// </summary>
	private Scene scene;

	/// <summary>A new scene after its first frame, on the given device, logging to a new folder.</summary>
	private void Begin(string device = "")
	{
		// A fresh temporary folder gives each scene an empty events.csv, which is why a test can
		// count the logged lines exactly.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		SystemInfo.deviceUniqueIdentifier = device;
		// A new camera restores the default supported modes and focus, so a focus set by an
		// earlier test cannot satisfy StartUpShowsOnlyTheMainMenu.
		CameraDevice.Instance = new CameraDevice();
		// Each scene is a new start of the app, whose static state begins at zero.
		GameManager.speedBlinkTimer = 0;
		// These private static fields are reset by reflection; otherwise a standby pose or splash
		// time from an earlier test would carry into this scene.
		typeof(GameManager).GetField("inputWhenStandby", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Vector3.zero);
		typeof(DelayedNTSplash).GetField("elapsed", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
		scene = new Scene();
		// One frame lets the scene finish its start-up before any caller asserts or presses.
		scene.Wait(Scene.FrameTime);
	}

	/// <summary>The first level of a session under way, the print tracked.</summary>
	private void Play(string button = "ChallengeButton", string device = "")
	{
		Begin(device);
		// The print is tracked before the buttons are pressed, so the level starts visible and
		// steerable.
		scene.target.SetStatus(TrackableBehaviour.Status.TRACKED);
		scene.Press(button);
		scene.Press("PlayButton");
	}

	/// <summary>The bee reaches the named part of the current maze.</summary>
	private void Touch(string name)
	{
		// The bee is moved straight onto the named object, and then one frame lets the scene react
		// before the caller asserts.
		scene.bee.transform.position = GameObject.Find(name).transform.position;
		scene.Wait(Scene.FrameTime);
	}

	/// <summary>
	/// File.ReadAllLines throws if nothing has been logged yet in this scene's folder.
	/// </summary>
	private static string[] Logged() => File.ReadAllLines(Path.Combine(Application.persistentDataPath, "events.csv"));

	private static string LastLogged() => Logged().Last();

	private static string Splash() => GameManager.splashScreen.GetComponent<Text>().text;

	[Fact]
	public void StartUpShowsOnlyTheMainMenu()
	{
		Begin();
		Assert.Equal(new[] { "MainMenu", "ChallengeButton", "TutorialButton" }, scene.Shown());
		Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.focusMode);
		Assert.Equal(new Vector3(640, 504, 0), scene.cursor.transform.position);
	}

	[Fact]
	public void AimingSteersTheBeeWhileTracked()
	{
		Play();
		// The expected speed below is computed with this mite count in place.
		BeeManager.miteCount = 2;
		scene.Aim(15, -20);
		scene.Wait(1f);
		Transform bee = scene.bee.transform;
		// The aim point is taken at the bee's own height, so only the horizontal direction is
		// checked.
		Vector3 point = new Vector3(15, bee.position.y, -20);
		// A dot product above 0.99 allows about 8 degrees between the bee's heading and the aim
		// point.
		Assert.True(Vector3.Dot(bee.forward, (point - bee.position).normalized) > 0.99f);
		// This steps the bee back one frame along its velocity, because the speed is checked
		// against the distance from where the bee stood before its last move.
		Vector3 before = bee.position - BeeManager.rigidBody.velocity * Scene.FrameTime;
		// For example, a distance of 10 gives 3.5 + 20.5 * 10 / 25 * 0.5 = 7.6.
		Assert.Equal(3.5f + 20.5f * Vector3.Distance(point, before) / 25 * 0.5f, BeeManager.beeVelocity, 3);
		Assert.Equal(bee.forward * BeeManager.beeVelocity, BeeManager.rigidBody.velocity);
		scene.target.SetStatus(TrackableBehaviour.Status.NOT_FOUND);
		// One frame is allowed for the loss to take effect, and after that the bee must not move
		// for half a second.
		scene.Wait(Scene.FrameTime);
		Vector3 stopped = bee.position;
		scene.Wait(0.5f);
		Assert.Equal(stopped, bee.position);
	}

	[Fact]
	public void FlowersScoreOnceAndTheLastOpensTheGate()
	{
		Play();
		scene.bee.transform.position = new Vector3(-4, 1, -16);
		scene.Wait(Scene.FrameTime);
		Vector3 toFlower1 = GameObject.Find("Flower1").transform.position - scene.arrow.transform.position;
		// A dot product above 0.999 allows about 2.6 degrees, so the arrow must point almost
		// exactly at the first flower.
		Assert.True(Vector3.Dot(scene.arrow.transform.forward, toFlower1.normalized) > 0.999f);
		Touch("Flower1");
		Assert.Equal(100, GameManager.playerScore);
		Assert.True(GameManager.plus100.activeSelf);
		Assert.True(GameObject.Find("Flower1").GetComponent<Flashing>().isTouched);
		scene.Wait(Scene.FrameTime);
		Vector3 toFlower2 = GameObject.Find("Flower2").transform.position - scene.arrow.transform.position;
		Assert.True(Vector3.Dot(scene.arrow.transform.forward, toFlower2.normalized) > 0.999f);
		// Leaving and touching the same flower again must not add another 100.
		scene.bee.transform.position = Vector3.zero;
		scene.Wait(Scene.FrameTime);
		Touch("Flower1");
		Assert.Equal(100, GameManager.playerScore);
		float leftGate = GameObject.Find("LeftGate").transform.position.x;
		Touch("Flower2");
		Assert.Equal(200, GameManager.playerScore);
		Assert.False(scene.arrow.activeSelf);
		scene.Wait(5f);
		// The gates are checked to have each moved 9 outward. RightGate is checked against the
		// mirror of LeftGate's start, so this assumes the two stand symmetric about x = 0.
		Assert.Equal(leftGate - 9, GameObject.Find("LeftGate").transform.position.x, 0);
		Assert.Equal(-leftGate + 9, GameObject.Find("RightGate").transform.position.x, 0);
	}

	[Fact]
	public void MitesAttachOnceAndSlowTheBeeEnemiesPatrolDecoysAreLogged()
	{
		Play();
		Touch("Mite");
		scene.Wait(0.5f);
		Assert.Equal(1, BeeManager.miteCount);
		Assert.True(Vector3.Distance(scene.bee.transform.position, GameObject.Find("Mite").transform.position) < 1f);
		// LoadLevel reloads the level with four mites already set, and attaching then neither
		// raises the count nor lifts the speed above 3.5.
		BeeManager.miteCount = 4;
		GameManager.LoadLevel();
		Touch("Mite");
		Assert.True(GameObject.Find("Mite").GetComponent<MiteManager2>().miteAttach);
		Assert.Equal(4, BeeManager.miteCount);
		Assert.Equal(3.5f, BeeManager.beeVelocity);

		Transform enemy = GameObject.Find("Enemy").transform;
		// The enemy is expected 5 ahead after one second, and 6 seconds later at the mirror of
		// that point.
		float x = enemy.position.x + 5;
		scene.Wait(1f);
		Assert.Equal(x, enemy.position.x, 1);
		scene.Wait(6f);
		Assert.Equal(-x, enemy.position.x, 1);

		Touch("Decoy");
		// A log line ends with the event name and then the touched object's name.
		Assert.EndsWith(",decoyTouched,Decoy", LastLogged());
	}

	[Fact]
	public void LosingThePrintHidesTheGameUntilItIsFound()
	{
		Begin();
		scene.Press("ChallengeButton");
		// Without tracking, the new maze's renderers and colliders are all off.
		Renderer[] renderers = GameManager.currMaze.GetComponentsInChildren<Renderer>();
		Assert.All(renderers, r => Assert.False(r.enabled));
		Assert.All(GameManager.currMaze.GetComponentsInChildren<Collider>(), c => Assert.False(c.enabled));
		// The splash stays hidden at 2.9 seconds and shows by 3.1 seconds.
		scene.Wait(2.9f);
		Assert.False(DelayedNTSplash.splash.enabled);
		scene.Wait(0.2f);
		Assert.True(DelayedNTSplash.splash.enabled);
		Renderer[] shown = { scene.bee.GetComponentsInChildren<SkinnedMeshRenderer>()[0], scene.lineOrigin.GetComponent<LineRenderer>() };

		scene.target.SetStatus(TrackableBehaviour.Status.TRACKED);
		Assert.True(DefaultTrackableEventHandler.isTracking);
		Assert.All(GameManager.currMaze.GetComponentsInChildren<Collider>(), c => Assert.True(c.enabled));
		scene.Wait(Scene.FrameTime);
		Assert.All(renderers.Concat(shown), r => Assert.True(r.enabled));
		Assert.True(scene.cursor.GetComponent<Graphic>().enabled);
		Assert.False(DelayedNTSplash.splash.enabled);

		scene.target.SetStatus(TrackableBehaviour.Status.NOT_FOUND);
		Assert.False(DefaultTrackableEventHandler.isTracking);
		scene.Wait(Scene.FrameTime);
		Assert.All(renderers.Concat(shown), r => Assert.False(r.enabled));
		Assert.False(scene.cursor.GetComponent<Graphic>().enabled);
	}

	[Fact]
	public void TheEventLogHasTimeSessionEventAndObject()
	{
		Play("TutorialButton");
		Touch("Flower1");
		scene.bee.transform.position = Vector3.zero;
		scene.Wait(Scene.FrameTime);
		Touch("Flower1");
		string[] lines = Logged();
		// Exactly two lines are expected even though Flower1 was touched twice.
		Assert.Equal(2, lines.Length);
		string[] fields = lines[1].Split(',');
		// The first field must parse as a time within a minute of now.
		Assert.True(DateTime.Now - DateTime.Parse(fields[0]) < TimeSpan.FromMinutes(1));
		Assert.Equal(new[] { GameManager.sessionID.ToString(), "flowerTouched", "Flower1" }, fields.Skip(1));
	}

	[Fact]
	public void AccelerationIsAveragedOverTheLast29Frames()
	{
		Input.acceleration = Vector3.zero;
		Begin();
		// A full second of zero readings fills the whole averaging window with zeros.
		scene.Wait(1f);
		Input.acceleration = new Vector3(0.29f, -0.58f, 0);
		// Ten frames of the new reading among 29 give 10 * 0.29 / 29 = 0.1 and 10 * -0.58 / 29 =
		// -0.2.
		scene.Wait(10 * Scene.FrameTime);
		AccelerometerAverager average = GameObject.Find("GameManager").GetComponent<AccelerometerAverager>();
		Assert.Equal(0.1f, average.avg_x, 4);
		Assert.Equal(-0.2f, average.avg_y, 4);
	}

	[Fact]
	public void HintsCycleFlowersBlinkAndTheFramesAreTimed()
	{
		Play();
		Renderer[] hints = GameObject.Find("Hints").GetComponentsInChildren<Renderer>();
		Renderer flower = GameObject.Find("Flower2").GetComponent<Renderer>();
		scene.Wait(1.05f);
		Assert.Equal(new[] { true, false, false }, hints.Select(r => r.enabled));
		// The hint alphas are rounded to two places before comparing.
		Assert.Equal(new[] { 0.2f, 0.6f, 1f }, hints.Select(r => (float)Math.Round(r.material.color.a, 2)));
		Assert.True(flower.enabled);
		scene.Wait(0.3f);
		Assert.Equal(new[] { false, true, false }, hints.Select(r => r.enabled));
		scene.Wait(0.6f);
		// Flower2 is off at 1.95 seconds and back on by 2.45 seconds.
		Assert.False(flower.enabled);
		scene.Wait(0.5f);
		Assert.True(flower.enabled);
		// 30 frames per second is 1000 / 30 = 33.3 ms per frame.
		Assert.Equal("33.3 ms (30 fps)", GameObject.Find("FPS").GetComponent<Text>().text);
	}

	[Fact]
	public void SessionButtonsLoadTheFirstLevelAndPlayStartsIt()
	{
		Begin();
		scene.Press("TutorialButton");
		Assert.Equal(6, GameManager.lvlNo);
		Assert.Equal("Level One", Splash());
		Assert.True(GameManager.lvl1Instruction.activeInHierarchy);
		// The tutorial's session id is kept to check that the challenge starts a new session.
		int tutorial = GameManager.sessionID;

		Begin();
		scene.Press("ChallengeButton");
		Assert.Equal(1, GameManager.lvlNo);
		Assert.NotEqual(tutorial, GameManager.sessionID);
		Assert.Equal(new Vector3(0, 1, -20), scene.bee.transform.position);
		Assert.Equal(GameManager.LevelStartMessage(), Splash());
		Assert.Equal(new[] { "InGameUI", "SplashScreen", "PlayButton", "ExitButton" }, scene.Shown());
		scene.Press("PlayButton");
		Assert.Equal(new[] { "InGameUI", "HUD", "ExitButton" }, scene.Shown());
		scene.Wait(1f);
		// One second of play takes the timer from 35 to 34, checked to three places.
		Assert.Equal(35 - 1, GameManager.gameTimerSeconds, 3);
	}

	[Theory]
	[InlineData("ChallengeButton", "challenge1End", 5, "challengeSessionEnd")]
	[InlineData("TutorialButton", "tutorial1End", 7, "tutorialSessionEnd")]
	public void FinishingLevelsAsksForRatingsUntilTheSessionEnds(string button, string levelEnd, int lastLevel, string sessionEnd)
	{
		Play(button);
		int level = GameManager.lvlNo;
		Touch("Finish");
		Assert.EndsWith("," + levelEnd + ",", LastLogged());
		Assert.Equal(level + 1, GameManager.lvlNo);
		Assert.Equal(new[] { "InGameUI", "SplashScreen", "RatingButtons", "ExitButton" }, scene.Shown());
		// The number pressed is the rating that gets logged.
		scene.Press("RatingButtons", 4);
		Assert.EndsWith(",levelRated,4", LastLogged());
		Assert.True(GameManager.playButton.activeSelf);
		Assert.Equal(GameManager.LevelStartMessage(), Splash());
		// For the challenge, the first finish takes level 1 to 2 and the loop plays levels 2 to 4.
		// Level 5 is then finished below and logs the session end; the tutorial runs the same way
		// from 6 to 7.
		while (GameManager.lvlNo < lastLevel)
		{
			scene.Press("PlayButton");
			Touch("Finish");
			scene.Press("RatingButtons", 3);
		}
		scene.Press("PlayButton");
		Touch("Finish");
		Assert.EndsWith("," + sessionEnd + ",", LastLogged());
		scene.Press("RatingButtons", 5);
		Assert.Equal(new[] { "MainMenu", "ChallengeButton", "TutorialButton" }, scene.Shown());
	}

	[Theory]
	[InlineData("ChallengeButton", "challenge")]
	[InlineData("TutorialButton", "tutorial")]
	public void TheExitMenuAsksBeforeTheLevelEnds(string button, string session)
	{
		Play(button);
		scene.Press("ExitButton");
		Assert.True(GameManager.exitMenu.activeInHierarchy);
		Assert.EndsWith("," + session + "ExitButtonPressed,", LastLogged());
		// Answering No closes the menu and keeps the level going; answering Yes ends it and shows
		// the rating screen.
		scene.Press("No");
		Assert.False(GameManager.exitMenu.activeInHierarchy);
		Assert.EndsWith("," + session + "ExitUnconfirmed,", LastLogged());
		scene.Press("ExitButton");
		scene.Press("Yes");
		Assert.EndsWith("," + session + "ExitConfirmed,", LastLogged());
		Assert.Equal(new[] { "InGameUI", "SplashScreen", "RatingButtons", "ExitButton" }, scene.Shown());
		// Exiting from the rating screen returns to the main menu.
		scene.Press("ExitButton");
		scene.Press("Yes");
		Assert.Equal(new[] { "MainMenu", "ChallengeButton", "TutorialButton" }, scene.Shown());
	}

	[Fact]
	public void OffTrackWarnsAfterTwoSecondsAndEndsTheSessionAfterThirty()
	{
		Play();
		scene.target.SetStatus(TrackableBehaviour.Status.NOT_FOUND);
		scene.Wait(2.1f);
		Assert.True(GameManager.imageTargetNotFound.activeInHierarchy);
		scene.target.SetStatus(TrackableBehaviour.Status.TRACKED);
		scene.Wait(Scene.FrameTime);
		Assert.False(GameManager.imageTargetNotFound.activeInHierarchy);
		scene.target.SetStatus(TrackableBehaviour.Status.NOT_FOUND);
		// The warning timer starts over at each loss, so 1.9 seconds is not yet enough.
		scene.Wait(1.9f);
		Assert.False(GameManager.imageTargetNotFound.activeInHierarchy);
		// This makes 30.1 seconds since the last loss, which is past the thirty-second limit.
		scene.Wait(28.2f);
		Assert.Equal(new[] { "MainMenu", "ChallengeButton", "TutorialButton" }, scene.Shown());
		Assert.EndsWith(",challengeSessionEndByOfftrackTimeout,", LastLogged());
	}

	[Theory]
	[InlineData("d070876739fe23e9448da8e1164d9453", true)]
	[InlineData("a device with no standby pose", false)]
	public void LyingInTheStandbyPoseForTwoSecondsEndsTheLevel(string device, bool ends)
	{
		// The pose is set before Play. The first device id is expected to end the level and the
		// second is not.
		Input.acceleration = new Vector3(0, -0.34f, -0.92f);
		Play(device: device);
		// A level finished part way through the countdown leaves the next one the whole two seconds.
		scene.Wait(1.5f);
		Touch("Finish");
		scene.Press("RatingButtons", 4);
		scene.Press("PlayButton");
		scene.Wait(1.9f);
		Assert.False(GameManager.ratingButtons.activeSelf);
		scene.Wait(0.2f);
		Assert.Equal(ends, GameManager.ratingButtons.activeSelf);
		Assert.Equal(!ends, GameManager.gameInProgress);
	}

	[Fact]
	public void TheHudShowsScoreTimeAndASpeedThatBlinksAfterAMite()
	{
		Play();
		Touch("Flower1");
		scene.Wait(Scene.FrameTime);
		Text hud = GameManager.hud.GetComponent<Text>();
		// The HUD separates its fields with two spaces and shows the speed with one decimal.
		Assert.Equal("Score 100  Time 1:35  Speed " + BeeManager.beeVelocity.ToString("0.0"), hud.text);
		Touch("Mite");
		List<string> texts = new List<string>();
		// Sixty frames are recorded so that at least one blink-off frame, with no speed shown, is
		// caught.
		for (int i = 0; i < 60; i++)
		{
			scene.Wait(Scene.FrameTime);
			texts.Add(hud.text);
		}
		Assert.Contains(texts, t => t.EndsWith("Speed "));
		Assert.EndsWith("Speed " + BeeManager.beeVelocity.ToString("0.0"), texts.Last());
		// A negative timer still shows as 0:00.
		GameManager.gameTimerSeconds = -100;
		scene.Wait(Scene.FrameTime);
		Assert.Contains("Time 0:00", hud.text);
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// The host's part: builds the objects that the game's scene holds, with their scripts, and carries
/// out the player's actions (the buttons, aiming the phone, the frames that pass).
/// </summary>
public class Scene
{
	public const float FrameTime = 1f / 30;

	public GameObject bee, arrow, lineOrigin, cursor;
	public Camera camera;
	public TrackableBehaviour target;
	public GameObject[] mazes = new GameObject[7];
	private List<GameObject> ui = new List<GameObject>();

	public Scene()
	{
		Engine.Clear();
		camera = Make("ARCamera", null, new Vector3(0, 30, -45), typeof(Camera), typeof(Autofocus)).GetComponent<Camera>();
		camera.gameObject.tag = "MainCamera";
		Aim(0, 0);

		GameObject imageTarget = Make("ImageTarget", null, Vector3.zero, typeof(TrackableBehaviour), typeof(DefaultTrackableEventHandler), typeof(HideManager));
		target = imageTarget.GetComponent<TrackableBehaviour>();
		bee = Make("Bee", imageTarget, Vector3.zero, typeof(Rigidbody), typeof(Collider), typeof(BeeManager));
		bee.tag = "Player";
		HideManager hideManager = imageTarget.GetComponent<HideManager>();
		hideManager.beePart1 = Make("Body", bee, Vector3.zero, typeof(SkinnedMeshRenderer));
		hideManager.beePart2 = Make("Wings", bee, Vector3.zero, typeof(SkinnedMeshRenderer));
		arrow = Make("Arrow", imageTarget, Vector3.zero, typeof(Renderer));

		Make("ObjectiveArrowManager", null, Vector3.zero, typeof(ObjectiveArrowManager)).GetComponent<ObjectiveArrowManager>().arrow = arrow;
		Make("DeviceMovementRecorder", null, Vector3.zero, typeof(Recorder));
		lineOrigin = Make("Line Origin", null, Vector3.zero, typeof(LineRenderer), typeof(LineRendererManager));
		LineRendererManager line = lineOrigin.GetComponent<LineRendererManager>();
		line.lineMat = new Material();
		line.origin = lineOrigin.transform;
		line.destination = bee.transform;
		Make("FPS", null, Vector3.zero, typeof(Text), typeof(FPSDisplay));
		cursor = Make("Cursor", null, Vector3.zero, typeof(RectTransform), typeof(Graphic), typeof(CursorPosition), typeof(HideWhenNotTracking));
		Make("NotTrackingSplash", null, Vector3.zero, typeof(GUITexture), typeof(DelayedNTSplash)).GetComponent<GUITexture>().enabled = false;

		GameObject mainMenu = UI("MainMenu", null);
		UI("ChallengeButton", mainMenu, typeof(SessionButton)).GetComponent<SessionButton>().firstLevel = 1;
		UI("TutorialButton", mainMenu, typeof(SessionButton)).GetComponent<SessionButton>().firstLevel = 6;
		GameObject inGameUI = UI("InGameUI", null);
		UI("SplashScreen", inGameUI, typeof(Text));
		UI("PlayButton", inGameUI, typeof(PlayButton));
		UI("RatingButtons", inGameUI, typeof(RatingManager));
		UI("HUD", inGameUI, typeof(Text), typeof(HUDManager));
		UI("+100", inGameUI, typeof(RectTransform), typeof(GainMessage));
		UI("ExitButton", inGameUI, typeof(ExitButton));
		GameObject exitMenu = UI("ExitMenu", inGameUI);
		UI("Yes", exitMenu, typeof(ExitYesButton));
		UI("No", exitMenu, typeof(ExitNoButton));
		foreach (string name in new[] { "Form", "ImageTargetNotFound", "+Health", "tut1_msg1", "tut1_msg2", "tut1_msg3", "tut2_msg1", "tut2_msg2", "LevelOneInstruction", "LevelTwoInstruction" })
			UI(name, inGameUI);

		// A prefab stays out of the game under an inactive parent; LoadLevel makes an active copy.
		GameObject prefabs = Make("Prefabs", null, Vector3.zero);
		prefabs.SetActive(false);
		for (int level = 1; level <= 7; level++)
			mazes[level - 1] = Maze(level, prefabs);
		Make("GameManager", null, Vector3.zero, typeof(AccelerometerAverager), typeof(GameManager)).GetComponent<GameManager>().mazes = mazes;
	}

	/// <summary>
	/// One level's maze: the start, two flowers, a mite between them, an enemy walking across, a decoy,
	/// hint markers, and the gate in front of the finish.
	/// </summary>
	GameObject Maze(int level, GameObject prefabs)
	{
		GameObject maze = Make("Maze" + level, prefabs, Vector3.zero, typeof(MazeInfo));
		MazeInfo info = maze.GetComponent<MazeInfo>();
		info.startPosition = new Vector3(0, 1, -20);
		info.minutes = 1;
		info.seconds = 30 + level * 5;
		Part("Flower1", maze, new Vector3(-10, 0, -10), typeof(Animator), typeof(FruitsManager), typeof(Flashing));
		Part("Flower2", maze, new Vector3(10, 0, -10), typeof(Animator), typeof(FruitsManager), typeof(Flashing));
		Part("Mite", maze, new Vector3(0, 0, -10), typeof(MiteManager2));
		Part("Enemy", maze, new Vector3(-15, 0, 0), typeof(EnemyManager1)).GetComponent<EnemyManager1>().waypoints = new[]
		{
			Make("WaypointA", maze, new Vector3(-15, 0, 0)).transform, Make("WaypointB", maze, new Vector3(15, 0, 0)).transform
		};
		Part("Decoy", maze, new Vector3(-10, 0, 5), typeof(Decoy));
		GameObject hints = Make("Hints", maze, Vector3.zero, typeof(HintManager));
		for (int i = 0; i < 3; i++)
			Make("Hint" + i, hints, new Vector3(0, 0, 8 + 2 * i), typeof(Renderer));
		GateManager gate = Make("Gate", maze, new Vector3(0, 0, 14), typeof(GateManager)).GetComponent<GateManager>();
		gate.leftGate = Part("LeftGate", gate.gameObject, new Vector3(-2, 0, 14));
		gate.rightGate = Part("RightGate", gate.gameObject, new Vector3(2, 0, 14));
		Part("Finish", maze, new Vector3(0, 0, 20), typeof(CheckFinishManager));
		return maze;
	}

	GameObject Make(string name, GameObject parent, Vector3 position, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.parent = parent?.transform;
		go.transform.position = position;
		return go;
	}

	/// <summary>A blank part of a maze: a renderer and a collider, no mesh.</summary>
	GameObject Part(string name, GameObject parent, Vector3 position, params Type[] scripts)
	{
		return Make(name, parent, position, new[] { typeof(Renderer), typeof(Collider) }.Concat(scripts).ToArray());
	}

	GameObject UI(string name, GameObject parent, params Type[] components)
	{
		GameObject go = Make(name, parent, Vector3.zero, components);
		ui.Add(go);
		return go;
	}

	/// <summary>The names of the UI objects that show.</summary>
	public string[] Shown() => ui.Where(g => g.activeInHierarchy).Select(g => g.name).ToArray();

	/// <summary>Taps a button that shows, with its arguments; false where it is hidden.</summary>
	public bool Press(string name, params object[] args)
	{
		MonoBehaviour button = GameObject.Find(name)?.GetComponent<MonoBehaviour>();
		button?.GetType().GetMethod("OnClick").Invoke(button, args);
		return button != null;
	}

	/// <summary>Turns the phone so that the cursor falls on the point (x, 0, z) of the maze.</summary>
	public void Aim(float x, float z)
	{
		// The cursor stands above the middle of the screen, so the camera looks that much lower.
		float below = (float)(Math.Atan(0.4 * Math.Tan(Math.PI / 6)) * 180 / Math.PI);
		camera.transform.rotation = Quaternion.LookRotation(new Vector3(x, 0, z) - camera.transform.position) * Quaternion.AngleAxis(below, Vector3.right);
	}

	/// <summary>Lets the given seconds of frames pass.</summary>
	public void Wait(float seconds)
	{
		for (float t = FrameTime / 2; t < seconds; t += FrameTime)
			Engine.Frame(FrameTime);
	}
}

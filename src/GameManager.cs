/*
 * Holds the game's shared state in static fields and drives its screens. Start finds the scene
 * objects by name, stores them and opens the main menu, so the static methods work only after
 * Start. LoadLevel builds mazes[lvlNo - 1] under the image target, and while a level runs, Update
 * counts down the timer and watches for lost tracking and an idle device. Play stops through
 * GameOver, PrematureQuit or GoToMainMenu, each clearing gameInProgress.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour 
{
	/// <summary>
	/// Seconds of lost tracking before the session returns to the main menu. The warning appears
	/// after 2 s.
	/// </summary>
	private static float OFF_TRACK_TIMEOUT_DURATION = 30f;
	/// <summary>
	/// Seconds the averaged acceleration must stay near inputWhenStandby before PrematureQuit is
	/// called.
	/// </summary>
	private static float STANDBY_TIMEOUT_DURATION = 2f;
	
	public static int playerScore;
	public static int lvlNo;
	public static int sessionID;

	public static GameObject imageTarget;
	public static HideManager hideManager;
	public static Recorder recorder;
	public static ObjectiveArrowManager objectiveManager;

	public static float gameTimerMinutes;
	public static float gameTimerSeconds;
	
	private static float offTrackTimer;
	private static float standbyTimer;

	/// <summary>
	/// Calibrated acceleration of a device lying idle. On unlisted devices it stays Vector3.zero,
	/// which turns StandbyCheck off.
	/// </summary>
	private static Vector3 inputWhenStandby = Vector3.zero;
    private static float standbyOffset = 0.1f;
    private static AccelerometerAverager accelAvg;
	
	/// <summary>
	/// Indexed by lvlNo - 1, so level 1 uses mazes[0] and level 7 uses mazes[6].
	/// </summary>
	public GameObject[] mazes;
	public static GameObject currMaze;

	public static Vector3 startPosition = Vector3.zero;
    
	/// <summary>
	/// The scene instance, kept so that the static LoadLevel can reach the non-static mazes array.
	/// </summary>
	private static GameManager gameManager;
	
	public static GameObject mainMenu;
	public static GameObject inGameUI;
	public static GameObject splashScreen;
	public static GameObject form;
	public static GameObject imageTargetNotFound;
	public static GameObject playButton;
	public static GameObject ratingButtons;
	public static RatingManager ratingManager;
	public static GameObject hud;
	public static GameObject plusHealth;
	public static GameObject plus100;
	public static GameObject exitMenu;
	public static float speedBlinkTimer;

	public static GameObject tut1msg1, tut1msg2, tut1msg3;
	public static GameObject tut2msg1, tut2msg2;
	public static GameObject lvl1Instruction, lvl2Instruction;
	
	public static bool gameInProgress;
	
    void Start()
    {
		// A few known device identifiers get a measured standby reading.
		if (SystemInfo.deviceUniqueIdentifier == "d070876739fe23e9448da8e1164d9453")
		{
			inputWhenStandby = new Vector3(0, -0.34f, -0.92f);
		}
		else if (SystemInfo.deviceUniqueIdentifier == "4faefb2c1b7d539f372b277a73e6c3ce")
		{
			inputWhenStandby = new Vector3(0, -0.35f, -0.88f);
		}
		else if (SystemInfo.deviceUniqueIdentifier == "4cdb22d0345bdc3347ce93beb4e4bfc6")
        {
            inputWhenStandby = new Vector3(0, -0.37f, -0.89f);
        }
		
		offTrackTimer = OFF_TRACK_TIMEOUT_DURATION;
		
		// GameObject.Find returns only active objects, so every object named below must be active
		// when this runs. GoToMainMenu then hides them.
		imageTarget = GameObject.Find("ImageTarget");
		hideManager = imageTarget.GetComponent<HideManager>();
		recorder = GameObject.Find("DeviceMovementRecorder").GetComponent<Recorder>();
		objectiveManager = GameObject.Find("ObjectiveArrowManager").GetComponent<ObjectiveArrowManager>();

		GameManager.gameInProgress = false;
		GameManager.gameManager = this;
		accelAvg = this.GetComponent<AccelerometerAverager>();
		mainMenu = GameObject.Find("MainMenu");
		inGameUI = GameObject.Find("InGameUI");
		splashScreen = GameObject.Find("SplashScreen");
		form = GameObject.Find("Form");
		imageTargetNotFound = GameObject.Find("ImageTargetNotFound");
		playButton = GameObject.Find("PlayButton");
		ratingButtons = GameObject.Find("RatingButtons");
		ratingManager = ratingButtons.GetComponent<RatingManager>();
		hud = GameObject.Find("HUD");
		plus100 = GameObject.Find("+100");
		plusHealth = GameObject.Find("+Health");
		exitMenu = GameObject.Find("ExitMenu");
		tut1msg1 = GameObject.Find("tut1_msg1");
		tut1msg2 = GameObject.Find("tut1_msg2");
		tut1msg3 = GameObject.Find("tut1_msg3");
		tut2msg1 = GameObject.Find("tut2_msg1");
		tut2msg2 = GameObject.Find("tut2_msg2");
		lvl1Instruction = GameObject.Find("LevelOneInstruction");
		lvl2Instruction = GameObject.Find("LevelTwoInstruction");
		
		GoToMainMenu();
    }
  
  	/// <summary>
  	/// Puts the bee back at startPosition, stops play, and resets both timeouts, the mite count and
  	/// the score. ResetOffTrackTimeout also hides the splash screen.
  	/// </summary>
  	public static void ResetGame()
	{
		BeeManager.ResetPosition();
		GameManager.gameInProgress = false;
		ResetOffTrackTimeout();
		GameManager.standbyTimer = STANDBY_TIMEOUT_DURATION;
		BeeManager.miteCount = 0;
		GameManager.playerScore = 0;
	}

	void Update ()
	{
		if (GameManager.gameInProgress)
		{
			gameTimerSeconds -= Time.deltaTime;
			OffTrackTimeoutCheck();
            StandbyCheck();
		}
	}

    private static void OffTrackTimeoutCheck()
    {
        if (!Vuforia.DefaultTrackableEventHandler.isTracking)
        {
            offTrackTimer -= Time.deltaTime;
            // With the 30 s duration, the warning shows once tracking has been lost for 2 s (timer
            // at 28 or less), and the session ends when the timer reaches 0.
            if (offTrackTimer <= OFF_TRACK_TIMEOUT_DURATION - 2f)
            {
            	imageTargetNotFound.SetActive(true);
				splashScreen.SetActive(true);
            }
            if (offTrackTimer <= 0.0f)
            {
                // GoToMainMenu clears gameInProgress through ResetGame, so Update stops calling
                // these checks.
                GoToMainMenu();
                if (GameManager.lvlNo <= 5)
                	recorder.LogEventName(GameManager.sessionID, EventNames.Names.challengeSessionEndByOfftrackTimeout);
                else
                	recorder.LogEventName(GameManager.sessionID, EventNames.Names.tutorialSessionEndByOfftrackTimeout);
                offTrackTimer = OFF_TRACK_TIMEOUT_DURATION;
            }
        }
        else if (offTrackTimer != OFF_TRACK_TIMEOUT_DURATION)
        {
            ResetOffTrackTimeout();
        }
    }

    private static void StandbyCheck()
    {
        // Skipped on the main menu, on the rating screen, and on devices without a calibrated
        // standby reading.
        if (!mainMenu.activeSelf && !ratingButtons.activeSelf && GameManager.inputWhenStandby != Vector3.zero)
        {
            // All three axes must be within 0.1. A calibration of (0, -0.34, -0.92) and an average
            // of (0.05, -0.30, -0.95) differ by 0.05, 0.04 and 0.03, so the timer runs. Any axis
            // further off resets it to 2 s.
            if (Mathf.Abs(accelAvg.avg_x - GameManager.inputWhenStandby.x) <= standbyOffset &&
				Mathf.Abs(accelAvg.avg_y - GameManager.inputWhenStandby.y) <= standbyOffset &&
				Mathf.Abs(accelAvg.avg_z - GameManager.inputWhenStandby.z) <= standbyOffset)
            {
                GameManager.standbyTimer -= Time.deltaTime;

                if (GameManager.standbyTimer <= 0.0f)
                {
                    PrematureQuit();
                    GameManager.standbyTimer = STANDBY_TIMEOUT_DURATION;
                }
            }
            else
            {
                GameManager.standbyTimer = STANDBY_TIMEOUT_DURATION;
            }
        }
    }

	public static void LoadLevel()
	{
		// Removing the previous maze first keeps only one maze in the scene at a time.
		DestroyMaze();
		GameManager.currMaze = (GameObject)Instantiate(gameManager.mazes[GameManager.lvlNo - 1], Vector3.zero, Quaternion.identity);
		GameManager.currMaze.transform.parent = GameManager.imageTarget.transform;
		
		MazeInfo mazeInfo = GameManager.currMaze.GetComponent<MazeInfo>();

		// startPosition must be set before ResetPosition, which moves the bee there.
		GameManager.startPosition = mazeInfo.startPosition;
		BeeManager.ResetPosition();

		GameManager.gameTimerMinutes = mazeInfo.minutes;
		GameManager.gameTimerSeconds = mazeInfo.seconds;

		if (GameManager.lvlNo < 6)
			GameManager.objectiveManager.FindObjectives(true);
		else
			GameManager.objectiveManager.FindObjectives(false);

		BeeManager.showBee = true;

        // If the target is not tracked, the new maze is hidden at once. Hide disables every
        // renderer and collider under the image target, including inactive ones.
        if (!Vuforia.DefaultTrackableEventHandler.isTracking) 
        {
            hideManager.Hide();
        }
	}

	/// <summary>
	/// Returns the splash banner for lvlNo. For levels 6 and 7 it also shows that level's
	/// instruction object, and any other number gives an empty string.
	/// </summary>
	public static string LevelStartMessage()
	{
		switch (GameManager.lvlNo)
		{
			case 1:
				return "\nLevel One\n\n\nStart!";

			case 2:
				return "\nLevel Two\n\n\nStart!";

			case 3:
				return "\nLevel Three\n\n\nStart!";

			case 4:
				return "\nLevel Four\n\n\nStart!";

			case 5:
				return "\nLevel Five\n\n\nStart!";
			
			case 6:
				lvl1Instruction.SetActive(true);
				return "Level One";

			case 7:
				lvl2Instruction.SetActive(true);
				return "Level Two";

			default:
				return string.Empty;
		}
	}
	
	/// <summary>
	/// Shows the start screen of the loaded level: its banner on the splash screen and the play button.
	/// </summary>
	public static void ShowLevelStart()
	{
		splashScreen.SetActive(true);
		splashScreen.GetComponent<Text>().text = LevelStartMessage();
		playButton.SetActive(true);
		hud.SetActive(false);
	}

	public static void GoToMainMenu()
	{
		// Tears down any maze and resets play, then hides every in-game element and shows only the
		// main menu.
		DestroyMaze();
		BeeManager.showBee = false;
		ResetGame();
		inGameUI.SetActive(false);
		splashScreen.SetActive(false);
		form.SetActive(false);
		imageTargetNotFound.SetActive(false);
		playButton.SetActive(false);
		ratingButtons.SetActive(false);
		hud.SetActive(false);
		plus100.SetActive(false);
		plusHealth.SetActive(false);
		exitMenu.SetActive(false);
		DisableTutMessage();
		lvl1Instruction.SetActive(false);
		lvl2Instruction.SetActive(false);
		mainMenu.SetActive(true);
	}

	public static void DisableTutMessage()
	{
		tut1msg1.SetActive(false);
		tut1msg2.SetActive(false);
		tut1msg3.SetActive(false);
		tut2msg1.SetActive(false);
		tut2msg2.SetActive(false);
	}

	public static void GameOver()
	{
		// Ends the session on a rating screen in state 2, keeping the splash visible behind it.
		DestroyMaze();
		BeeManager.showBee = false;
		GameManager.gameInProgress = false;
		hud.SetActive(false);
		splashScreen.SetActive(true);
		imageTargetNotFound.SetActive(false);
		DisableTutMessage();
		GameManager.ratingManager.state = 2;
		GameManager.ratingButtons.SetActive(true);
	}
	
	private static void DestroyMaze()
	{
		if (GameManager.currMaze != null)
		{
			// Destroy takes effect at the end of the frame, so the maze is deactivated first to
			// stop it acting now. Once destroyed, Unity's overloaded == treats currMaze as null,
			// so later calls skip this block.
			GameManager.currMaze.SetActive(false);
			objectiveManager.ClearObjectives();
			Destroy(GameManager.currMaze);
		}
	}
	
	public static void PrematureQuit()
	{
		// GoToMainMenu resets everything, and the lines after it switch from the main menu to the
		// in-game UI with the rating buttons in state 1.
		GoToMainMenu();
		GameManager.mainMenu.SetActive(false);
		GameManager.inGameUI.SetActive(true);
		GameManager.hud.SetActive(false);
		ResetOffTrackTimeout();
		// Must come after ResetOffTrackTimeout, which hides the splash screen.
		splashScreen.SetActive(true);
		GameManager.playButton.SetActive(false);
		GameManager.ratingManager.state = 1;
		GameManager.ratingButtons.SetActive(true);
	}

    private static void ResetOffTrackTimeout()
    {
        GameManager.offTrackTimer = OFF_TRACK_TIMEOUT_DURATION;
		imageTargetNotFound.SetActive(false);
		splashScreen.SetActive(false);
    }
}

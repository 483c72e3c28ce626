/*
 * Ends the current level when a collider enters this trigger and logs that level's end event. It
 * then either loads the next level with the rating buttons in state 0, or, after level 5 or 7,
 * logs the session end and calls GameOver.
 */
using UnityEngine;

public class CheckFinishManager : MonoBehaviour
{
	void OnTriggerEnter(Collider player)
	{
		GameManager.objectiveManager.ClearObjectives();
		// ResetGame hides the splash screen through ResetOffTrackTimeout, so the splash is shown
		// again only after this call.
		GameManager.ResetGame();
		GameManager.splashScreen.SetActive(true);
		GameManager.hud.SetActive(false);
		switch(GameManager.lvlNo)
		{
			case 1:
				GameManager.recorder.LogEventName(GameManager.sessionID, EventNames.Names.challenge1End);
				break;

			case 2:
				GameManager.recorder.LogEventName(GameManager.sessionID, EventNames.Names.challenge2End);
				break;

			case 3:
				GameManager.recorder.LogEventName(GameManager.sessionID, EventNames.Names.challenge3End);
				break;

			case 4:
				GameManager.recorder.LogEventName(GameManager.sessionID, EventNames.Names.challenge4End);
				break;

			case 5:
				GameManager.recorder.LogEventName(GameManager.sessionID, EventNames.Names.challenge5End);
				break;

			case 6:
				GameManager.recorder.LogEventName(GameManager.sessionID, EventNames.Names.tutorial1End);
				break;

			case 7:
				GameManager.recorder.LogEventName(GameManager.sessionID, EventNames.Names.tutorial2End);
				break;
		}

		// Levels 1 to 4 lead to the next challenge and level 6 leads to level 7, while levels 5
		// and 7 close their sessions.
		if (GameManager.lvlNo != 5 && GameManager.lvlNo != 7)
		{
			GameManager.ratingManager.state = 0;
			GameManager.ratingButtons.SetActive(true);
			GameManager.lvlNo++;
			GameManager.LoadLevel();
		}
		else
		{
			if (GameManager.lvlNo == 5)
				GameManager.recorder.LogEventName(GameManager.sessionID, EventNames.Names.challengeSessionEnd);
			else
				GameManager.recorder.LogEventName(GameManager.sessionID, EventNames.Names.tutorialSessionEnd);
			GameManager.GameOver();
		}
	}
}

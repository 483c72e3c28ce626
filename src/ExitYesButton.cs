/*
 * Logs the confirmed exit by level kind and leaves the level.
 */
using UnityEngine;

public class ExitYesButton : MonoBehaviour {
    public void OnClick()
	{
       if (GameManager.lvlNo <= 5)
			GameManager.recorder.LogEventName(GameManager.sessionID, EventNames.Names.challengeExitConfirmed);
		else
			GameManager.recorder.LogEventName(GameManager.sessionID, EventNames.Names.tutorialExitConfirmed);
		
		// Visible rating buttons mean a rating screen is already up, so the player goes straight
		// to the main menu. Otherwise PrematureQuit shows the rating screen in state 1.
		if (GameManager.ratingButtons.activeSelf == true)
		{
			GameManager.GoToMainMenu();
		}
		else
		{
			GameManager.PrematureQuit();
		}
	}
}

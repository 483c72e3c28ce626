/*
 * Logs an exit-button event as challenge for levels 1 to 5 and as tutorial otherwise, then opens
 * the exit confirmation menu.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour {

	public void OnClick()
	{
		if (GameManager.lvlNo <= 5)
			GameManager.recorder.LogEventName(GameManager.sessionID, EventNames.Names.challengeExitButtonPressed);
		else
			GameManager.recorder.LogEventName(GameManager.sessionID, EventNames.Names.tutorialExitButtonPressed);
		GameManager.exitMenu.SetActive(true);
	}
}

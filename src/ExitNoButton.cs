/*
 * Logs that the exit was not confirmed, split by level kind as the exit button does, and closes
 * the exit menu.
 */
using UnityEngine;

public class ExitNoButton : MonoBehaviour {
	public void OnClick()
	{
		if (GameManager.lvlNo <= 5)
			GameManager.recorder.LogEventName(GameManager.sessionID, EventNames.Names.challengeExitUnconfirmed);
		else
			GameManager.recorder.LogEventName(GameManager.sessionID, EventNames.Names.tutorialExitUnconfirmed);
		GameManager.exitMenu.SetActive(false);
	}
}

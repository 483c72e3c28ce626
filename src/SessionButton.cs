using System;
using UnityEngine;

/// <summary>
/// A main-menu button that starts a session at its first level: 1 for the challenge levels 1–5, 6 for
/// the tutorial levels 6–7.
/// </summary>
public class SessionButton : MonoBehaviour
{
	public int firstLevel;

	public void OnClick()
	{
		// The clock's seconds give a new id; a second session within the same second still gets its own.
		GameManager.sessionID = Math.Max((int)DateTimeOffset.Now.ToUnixTimeSeconds(), GameManager.sessionID + 1);
		GameManager.lvlNo = firstLevel;
		GameManager.mainMenu.SetActive(false);
		GameManager.inGameUI.SetActive(true);
		GameManager.LoadLevel();
		GameManager.ShowLevelStart();
	}
}

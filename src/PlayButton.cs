using UnityEngine;

/// <summary>
/// Starts the loaded level from its start screen.
/// </summary>
public class PlayButton : MonoBehaviour
{
	public void OnClick()
	{
		GameManager.splashScreen.SetActive(false);
		GameManager.playButton.SetActive(false);
		GameManager.lvl1Instruction.SetActive(false);
		GameManager.lvl2Instruction.SetActive(false);
		GameManager.hud.SetActive(true);
		GameManager.gameInProgress = true;
	}
}

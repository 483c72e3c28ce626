using UnityEngine;

/// <summary>
/// The rating buttons. State 0 follows a finished level, whose next level is already loaded; state 1
/// an early quit and state 2 the end of a full session, both of which return to the main menu.
/// </summary>
public class RatingManager : MonoBehaviour
{
	public int state;

	public void OnClick(int rating)
	{
		GameManager.recorder.LogEventName(GameManager.sessionID, EventNames.Names.levelRated, rating.ToString());
		GameManager.ratingButtons.SetActive(false);
		if (state == 0)
			GameManager.ShowLevelStart();
		else
			GameManager.GoToMainMenu();
	}
}

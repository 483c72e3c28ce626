using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the score, the time left of the level and the bee's speed. After a mite attaches, the speed
/// blinks until speedBlinkTimer runs out.
/// </summary>
public class HUDManager : MonoBehaviour
{
	private Text text;

	void Awake()
	{
		text = GetComponent<Text>();
	}

	void Update()
	{
		int secondsLeft = Mathf.Max(0, Mathf.CeilToInt(GameManager.gameTimerMinutes * 60 + GameManager.gameTimerSeconds));
		string speed = BeeManager.beeVelocity.ToString("0.0");
		if (GameManager.speedBlinkTimer > 0)
		{
			GameManager.speedBlinkTimer -= Time.deltaTime;
			// Shown and hidden by turns, a quarter second each.
			if ((int)(GameManager.speedBlinkTimer * 4) % 2 == 1)
				speed = string.Empty;
		}
		text.text = "Score " + GameManager.playerScore + "  Time " + secondsLeft / 60 + ":" + (secondsLeft % 60).ToString("00") + "  Speed " + speed;
	}
}

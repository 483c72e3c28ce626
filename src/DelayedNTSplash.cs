using UnityEngine;

/// <summary>
/// Shows the splash only after activated has stayed true for over 3 seconds. Clearing it resets the
/// wait and hides the splash.
/// </summary>
public class DelayedNTSplash : MonoBehaviour
{
	public static bool activated;
	private static float delayed_duration=3f;
	private static float elapsed;
	public static GUITexture splash;

	// Use this for initialization
	void Start()
	{
		splash = GetComponent<GUITexture>();
	}

	// Update is called once per frame
	void Update()
	{
		if (activated){
			elapsed = elapsed + Time.deltaTime;
			if (elapsed > delayed_duration){
				splash.enabled = true;
			}
		} else {
			elapsed = 0f;
			splash.enabled = false;
		}
	}
}

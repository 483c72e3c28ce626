/*
 * Pins this UI element to the screen point that BeeManager casts its steering ray through:
 * centred, at 70% of the height.
 */
using UnityEngine;
using UnityEngine.UI;

public class CursorPosition : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
        RectTransform rtr = this.GetComponent<RectTransform>();
        rtr.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.7f, 0);
	}
}

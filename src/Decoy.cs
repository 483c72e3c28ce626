/*
 * Logs a decoyTouched event, carrying this object's name, whenever the player enters its trigger.
 */
using UnityEngine;

public class Decoy : MonoBehaviour {

	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player")
		{
			GameManager.recorder.LogEventName(GameManager.sessionID, EventNames.Names.decoyTouched, this.gameObject.name);
		}
	}
}

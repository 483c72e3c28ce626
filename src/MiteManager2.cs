/*
 * A mite that sticks to the player on first contact while tracking and then follows it every
 * frame. Each one raises BeeManager.miteCount, to at most 4, which slows the bee.
 */
using UnityEngine;

public class MiteManager2 : MonoBehaviour
{
	private Transform player;
	public bool miteAttach;

	void Start ()
	{
		this.miteAttach = false;
		player = GameObject.FindWithTag("Player").transform;
	}

	void Update ()
	{
		if (miteAttach)
		{
			this.gameObject.transform.position = player.position;
		}
	}

	void OnTriggerEnter (Collider col)
	{
		if(col.tag == "Player" && !this.miteAttach && Vuforia.DefaultTrackableEventHandler.isTracking)
		{
			this.gameObject.transform.position = player.position;
			this.miteAttach = true;
			// A fifth mite still attaches but no longer changes the count or the speed blink
			// timer.
			if (BeeManager.miteCount < 4)
			{
				BeeManager.miteCount++;
				GameManager.speedBlinkTimer = 2f;
			}
		}
	}
}

/*
 * Moves this enemy back and forth along its waypoints at a speed set by level, facing its current
 * target and reversing at either end of the list.
 */
using UnityEngine;

public class EnemyManager1 : MonoBehaviour
{
	public Transform[] waypoints;
	private int currentTargetIndex = 0;
	private float proximity = 0.0001f;
	
	private float speed;
	private bool reverseMove;
	
	// Use this for initialization
	void Start ()
	{
		currentTargetIndex = 0;
		reverseMove = false;
		
		// Levels outside 1 to 5, such as 6 and 7, use the base speed of 5.
		switch(GameManager.lvlNo){
		case 1: speed = 5f;
				break;
		case 2: speed = 6f;
				break;
		case 3: speed = 6.5f;
				break;
		case 4: speed = 7.5f;
				break;
		case 5: speed = 8.5f;
				break;
		default: speed = 5f;
				break;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// MoveTowards lands exactly on the target, so this tiny threshold is reached. With three
		// waypoints the index runs 0, 1, 2, 1, 0, 1 and so on, and a single waypoint keeps it at
		// 0.
		if( Vector3.Distance(transform.position, waypoints[currentTargetIndex].position) <= proximity ){
			if (!reverseMove)
			{
				if( currentTargetIndex < waypoints.Length - 1)
                {
					currentTargetIndex++;
                }
				else if (currentTargetIndex > 0)
				{
					currentTargetIndex--;
					reverseMove = !reverseMove;
				}
			}
			else if (reverseMove)
			{
				if( currentTargetIndex > 0)
                {
					currentTargetIndex--;
                }
				else if (currentTargetIndex < waypoints.Length - 1)
				{
					currentTargetIndex++;
					reverseMove = !reverseMove;
				}
			}
		}

		transform.position = Vector3.MoveTowards( transform.position, waypoints[currentTargetIndex].position, Time.deltaTime * speed);
		transform.LookAt( waypoints[currentTargetIndex] );
	}
}

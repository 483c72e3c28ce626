/*
 * Per-maze data read by LoadLevel: the bee's start position and the level timer's minutes and
 * seconds.
 */
using UnityEngine;

public class MazeInfo : MonoBehaviour
{
	public Vector3 startPosition;
	public float minutes;
	public float seconds;
}

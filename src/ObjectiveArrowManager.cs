using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the level's remaining flowers. The arrow, where the level shows it, stands at the bee and
/// points at the nearest one; taking the last opens the maze's gate.
/// </summary>
public class ObjectiveArrowManager : MonoBehaviour
{
	public GameObject arrow;

	private List<GameObject> objectives = new List<GameObject>();
	private bool showArrow;
	private Transform player;

	void Start()
	{
		player = GameObject.FindWithTag("Player").transform;
	}

	void Update()
	{
		if (showArrow && objectives.Count > 0)
		{
			GameObject nearest = objectives[0];
			foreach (GameObject objective in objectives)
			{
				if (Vector3.Distance(objective.transform.position, player.position) < Vector3.Distance(nearest.transform.position, player.position))
					nearest = objective;
			}
			arrow.transform.position = player.position;
			arrow.transform.LookAt(nearest.transform);
		}
	}

	public void FindObjectives(bool showArrow)
	{
		objectives.Clear();
		foreach (FruitsManager flower in GameManager.currMaze.GetComponentsInChildren<FruitsManager>())
			objectives.Add(flower.gameObject);
		this.showArrow = showArrow;
		arrow.SetActive(showArrow && objectives.Count > 0);
	}

	public void DeleteObjective(GameObject objective)
	{
		objectives.Remove(objective);
		Flashing flashing = objective.GetComponent<Flashing>();
		if (flashing != null)
			flashing.isTouched = true;

		if (objectives.Count == 0)
		{
			arrow.SetActive(false);
			foreach (GateManager gate in GameManager.currMaze.GetComponentsInChildren<GateManager>())
				gate.isComplete = true;
		}
	}

	public void ClearObjectives()
	{
		objectives.Clear();
		arrow.SetActive(false);
	}
}

/*
 * Runs a chase light over the child renderers while tracking. Every 0.3 s the current renderer is
 * hidden and the next one shown, wrapping back to the first. Losing tracking hides them all.
 */
using UnityEngine;
using System.Collections.Generic;

public class HintManager : MonoBehaviour
{
	List<Renderer> renderers = new List<Renderer>();
	private float flashTimer = 0.3f;
	private int counter = 0;
	
	// Use this for initialization
	void Start ()
	{
		Renderer r;
		int i = 0;
		foreach (Transform t in transform)
		{
			r = t.GetComponent<Renderer>();
			// Alpha is scaled by 0.2, 0.6, 1.0 and so on for successive children.
			r.material.color *= new Color(1,1,1, 0.2f + i * 0.4f);
			renderers.Add(r);
			i++;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Vuforia.DefaultTrackableEventHandler.isTracking)
		{
			flashTimer-=Time.deltaTime;
			if (flashTimer <= 0)
			{
				flashTimer = 0.3f;
				renderers[counter].enabled = false;
				if (counter >= renderers.Count - 1)
				{
					counter = 0;
				}
				else
				{
					counter++;
				}
				renderers[counter].enabled = true;
			}
		}
		else
		{	
			foreach (Renderer r in renderers)
			{
				r.enabled = false;
			}
		}
	}
}

/*
 * Blinks all child renderers of this object while the trackable is tracked and the object is not
 * touched.
 */
using UnityEngine;

public class Flashing : MonoBehaviour
{
	public float timer;
	public float displayTimer;
	public bool drawFlower;
	public bool isTouched;
	public bool isClosed;
	
	private Renderer[] renderers;
	private ObjectiveArrowManager objectiveManager;
	
    void Start()
    {
		timer = 0.5f;
		drawFlower = false;
		isTouched = false;
		isClosed = false;
		renderers = GetComponentsInChildren<Renderer>();
		objectiveManager = GameObject.Find("ObjectiveArrowManager").GetComponent<ObjectiveArrowManager>();
    }
	
    void Update()
    {
        if (!isTouched && Vuforia.DefaultTrackableEventHandler.isTracking)
	    {
	    	// Counting pauses while tracking is lost. After the first 0.5 s the renderers turn on
	    	// for 1.25 s, then off for 0.5 s, and so on, because the new timer is picked from the
	    	// state being left.
	    	timer-=Time.deltaTime;
			if (timer <= 0)
			{
				if (drawFlower)
				{
					timer = 0.5f;
				}
				else
				{
					timer = 1.25f;
				}
				drawFlower = !drawFlower;
				foreach (Renderer r in renderers)
                {
                	r.enabled = drawFlower;
                }
			}
	    }
    }
}

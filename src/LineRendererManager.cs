using UnityEngine;

public class LineRendererManager : MonoBehaviour
{
	LineRenderer line_renderer;
	public Material lineMat;
	public Transform origin;
	public Transform destination;

	void Start ()
	{
		line_renderer = GetComponent<LineRenderer>();
		line_renderer.SetWidth(1f, 1f);
		line_renderer.material = lineMat;
		line_renderer.enabled = false;
	}
	
	void Update ()
	{
		if (GameManager.lvlNo != 0 && Vuforia.DefaultTrackableEventHandler.isTracking && BeeManager.showBee)
		{
			line_renderer.enabled = true;
		}
		else
		{
			line_renderer.enabled = false;
		}
		// Endpoints update even while the line is hidden, so it is current when it reappears.
		line_renderer.SetPosition(0, origin.position);
		line_renderer.SetPosition(1, destination.position);
	}
}

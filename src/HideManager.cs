/*
 * Each LateUpdate shows the bee's two skinned meshes only while showBee is set and the trackable
 * is tracked. Hide turns off every renderer and collider under this object.
 */
using UnityEngine;
using Vuforia;

public class HideManager : MonoBehaviour
{
	public GameObject beePart1;
	public GameObject beePart2;

	private SkinnedMeshRenderer beeRender1;
	private SkinnedMeshRenderer beeRender2;
	
	void Start()
    {
		beeRender1 = beePart1.GetComponent<SkinnedMeshRenderer>();
		beeRender2 = beePart2.GetComponent<SkinnedMeshRenderer>();
    }
	
    void LateUpdate()
    {
        HideBee();
    }

    public void Hide()
    {
        Renderer[] allChildRenderers = GetComponentsInChildren<Renderer>(true);
        Collider[] allChildColliders = GetComponentsInChildren<Collider>(true);

        foreach (Renderer r in allChildRenderers)
            r.enabled = false;

        foreach (Collider c in allChildColliders)
            c.enabled = false;
    }

    public void HideBee()
    {
        // Only beeRender1 is read, and both renderers are always switched together, so it stands
        // for the pair.
        if (BeeManager.showBee && Vuforia.DefaultTrackableEventHandler.isTracking)
        {
            if(beeRender1.enabled == false)
            {
                beeRender1.enabled = true;
                beeRender2.enabled = true;
            }
        }
        else if (!BeeManager.showBee || !Vuforia.DefaultTrackableEventHandler.isTracking)
        {
            if(beeRender1.enabled == true)
            {
                beeRender1.enabled = false;
                beeRender2.enabled = false;
            }
        }
    }
}

/*
 * Once isComplete is set, slides the two gate halves apart along local x at 2 units per second. It
 * stops when the left half is 9 units from where it started, after about 4.5 s.
 */
using UnityEngine;

public class GateManager : MonoBehaviour {
	public bool isComplete;
	public GameObject leftGate;
	public GameObject rightGate;
	private float leftInitialX;

	Vector3 direction = new Vector3(1, 0, 0);

	// Use this for initialization
	void Start ()
	{
		this.leftInitialX = this.leftGate.transform.localPosition.x;
	}

	void Update ()
	{
		if (this.isComplete)
		{
			if (this.leftInitialX - this.leftGate.transform.localPosition.x < 9f)
			{
				this.leftGate.transform.localPosition -= this.direction * 2.0f * Time.deltaTime;
                this.rightGate.transform.localPosition += this.direction * 2.0f * Time.deltaTime;
			}
		}
	}
}

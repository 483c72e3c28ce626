/*
 * Steers the bee toward the ground point under a fixed screen spot and sets its Rigidbody velocity
 * each frame from that distance and the number of attached mites. It also exposes static bee state
 * and ResetPosition, which other scripts use.
 */
using UnityEngine;

public class BeeManager : MonoBehaviour 
{
	private static GameObject bee;
	public Ray ray;
	private Vector3 rayStartPosition;
	public RaycastHit hit;
	private Plane yZeroPlane;
	private float rayDistanceToHit;

	public Vector3 pointToLookAt;

	public static float beeVelocity;
	public static float beeMaxVelocity = 24f;
	public static float beeMinVelocity = 3.5f;

	public static bool showBee;

	public static bool moveBee;
	public GameObject lineOrigin;

	public static Rigidbody rigidBody;
	public static int miteCount;

	void Awake()
	{
		// Horizontal centre of the screen at 70% of its height, the same point where
		// CursorPosition places the cursor.
		this.rayStartPosition = new Vector3(Screen.width / 2, Screen.height * 0.7f, 0);
		// Set in Awake so the static references exist before GameManager.Start reaches
		// ResetPosition through GoToMainMenu.
		BeeManager.bee = this.gameObject;
		BeeManager.rigidBody = this.GetComponent<Rigidbody>();
	}

	// Use this for initialization
	void Start () 
	{
		BeeManager.showBee = false;
		BeeManager.moveBee = true;
		BeeManager.beeVelocity = BeeManager.beeMaxVelocity;
		this.yZeroPlane = new Plane(Vector3.up, Vector3.zero);
		this.lineOrigin = GameObject.Find("Line Origin");
	}

	public static void ResetPosition()
	{
		BeeManager.rigidBody.velocity = Vector3.zero;
		BeeManager.bee.transform.rotation = Quaternion.identity;
		BeeManager.bee.transform.position = GameManager.startPosition;
	}

	void Update ()
	{
		this.ray = Camera.main.ScreenPointToRay(this.rayStartPosition);

		if (this.yZeroPlane.Raycast(this.ray, out this.rayDistanceToHit)) 
		{
			this.pointToLookAt = this.ray.GetPoint(this.rayDistanceToHit);
			// The target is moved to the bee's own height so LookRotation turns the bee only
			// around the vertical axis.
			this.pointToLookAt.y = this.transform.position.y;
			this.lineOrigin.transform.position = pointToLookAt;
		}

		if (GameManager.gameInProgress && moveBee && Vuforia.DefaultTrackableEventHandler.isTracking)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(pointToLookAt - transform.position), 3f * Time.deltaTime); 
			// Speed rises from the minimum toward the maximum with distance, capped at 25, and is
			// then cut by mites. Distance 12.5 and no mites give 3.5 + 20.5 × 0.5 = 13.75, while
			// four mites give exactly 3.5.
			beeVelocity = beeMinVelocity + (beeMaxVelocity - beeMinVelocity) * Mathf.Clamp(Vector3.Distance(pointToLookAt, transform.position), 0f, 25f) / 25 * (1f - miteCount / 4f);
			BeeManager.rigidBody.velocity = transform.forward * beeVelocity;
		}
		else
		{
			BeeManager.rigidBody.velocity = Vector3.zero;
		}
	}
}

using UnityEngine;

/// <summary>
/// On-screen stick driven by raycasts from the HUD camera. A press on its collider grabs it; while
/// held, GetPosition is the pointer's offset from the centre in radii, each axis within -1..1.
/// </summary>
public class Joystick : MonoBehaviour
{
	public Camera cam;

	public float radius = 1f;

	private bool isHeld;

	private Vector2 position;

	private void Start()
	{
		if (cam == null)
		{
			cam = GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
		}
	}

	public Vector2 GetPosition()
	{
		return position;
	}

	private void Update()
	{
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		RaycastHit hitInfo;
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hitInfo, 100f) && hitInfo.collider.transform == transform)
		{
			isHeld = true;
		}
		if (isHeld && Input.GetMouseButton(0))
		{
			Vector3 offset = ray.origin - transform.position;
			position = new Vector2(Mathf.Clamp(offset.x / radius, -1f, 1f), Mathf.Clamp(offset.y / radius, -1f, 1f));
		}
		else
		{
			isHeld = false;
			position = Vector2.zero;
		}
	}
}

using UnityEngine;

/// <summary>
/// The map camera on "MapCam": straight above the active bus, at its own height.
/// </summary>
public class MapCamera : MonoBehaviour
{
	public Transform bus;
	public bool getStarted;

	public void setMap ()
	{
		bus = GameObject.FindWithTag ("Bus").transform;
		LateUpdate ();
	}

	void LateUpdate ()
	{
		if (getStarted)
			transform.position = new Vector3 (bus.position.x, transform.position.y, bus.position.z);
	}
}

using UnityEngine;

/// <summary>
/// Chase camera: keeps distance behind and height above its target, looking at it. The vehicles
/// drive along their local right axis, so behind is against it. While
/// BusDrive.enableCameraFrontSide is set it shows the bus's face from the front instead.
/// </summary>
public class carcamcsharp : MonoBehaviour
{
	public Transform car;
	public float height = 1.4f;
	public float distance = 6.4f;
	public bool getStarted;

	public void findCar ()
	{
		car = GameObject.FindWithTag ("Bus").transform;
	}

	void LateUpdate ()
	{
		if (!getStarted)
			return;
		Vector3 side = BusDrive.enableCameraFrontSide ? car.right : -car.right;
		transform.position = car.position + side * distance + Vector3.up * height;
		transform.LookAt (car);
	}
}

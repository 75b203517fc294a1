using UnityEngine;

/// <summary>
/// A tyre of the jeep. It turns about its axle while the jeep moves; AutoCar broadcasts
/// StartVehicleTyre and StopVehicleTyre to it.
/// </summary>
public class VehicleTyre : MonoBehaviour
{
	public float turnSpeed = 360f;
	public bool isTurning = true;

	void StartVehicleTyre ()
	{
		isTurning = true;
	}

	void StopVehicleTyre ()
	{
		isTurning = false;
	}

	void Update ()
	{
		if (isTurning) {
			transform.rotation = transform.rotation * Quaternion.Euler (turnSpeed * Time.deltaTime, 0, 0);
		}
	}
}

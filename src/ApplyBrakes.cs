using UnityEngine;
using EVP;

/// <summary>
/// Sits beside the vehicle's VehicleController, disabled; once enabled (LevelComplete does) it holds
/// the vehicle still every frame.
/// </summary>
public class ApplyBrakes : MonoBehaviour
{
	private VehicleController vc;

	void Start ()
	{
		vc = GetComponent<VehicleController>();
	}

	void Update ()
	{
		vc.throttleInput = 0;
		vc.handbrakeInput = 1;
	}
}

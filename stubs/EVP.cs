// Stand-in for the EVP vehicle physics asset: no physics is run; the components hold the inputs,
// volumes and camera settings that the scripts set.
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour
	{
		public float throttleInput, steerInput, handbrakeInput;
	}

	public class VehicleAudio : MonoBehaviour
	{
		public EngineAudio engine = new EngineAudio();
		public WheelsAudio wheels = new WheelsAudio();

		[System.Serializable]
		public class EngineAudio
		{
			public float idleVolume, throttleVolumeBoost, maxVolume;
		}

		[System.Serializable]
		public class WheelsAudio
		{
			public float skidMaxVolume, offroadMinVolume, offroadMaxVolume;
		}
	}

	public class VehicleCameraController : MonoBehaviour
	{
		public Transform target;
		public SmoothFollowSettings smoothFollowSettings = new SmoothFollowSettings();

		[System.Serializable]
		public class SmoothFollowSettings
		{
			public bool followVelocity;
			public float distance, height;
		}
	}
}

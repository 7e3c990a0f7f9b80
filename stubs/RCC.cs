// Stand-in for the car-physics asset: its car controller and camera config as empty behaviours,
// and its settings with the steering flag the game sets. No physics runs.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour { }
public class RCC_CameraConfig : MonoBehaviour { }

public class RCC_Settings
{
	public static readonly RCC_Settings instance = new RCC_Settings();
	public bool useAccelerometerForSteering;
}

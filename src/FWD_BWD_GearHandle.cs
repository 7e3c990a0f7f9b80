using UnityEngine;

public class FWD_BWD_GearHandle : MonoBehaviour {

	private RCC_CarControllerV3 RccCarControlScript;
	private RCC_CameraConfig RccCameraConfigScript;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each button handler only logs its own number: 1 down, 2 up, 3 gear.
	/// </summary>
	public void RaceButtonDown()
	{
		print (1);
	}

	public void RaceButtonUp()
	{
		print (2);
	}

	public void GearTogleButtonPressed()
	{
		print (3);
	}


}

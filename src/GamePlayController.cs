/*
 * Sets up the gameplay scene from saved preferences. It shows only the selected taxi as Player,
 * reads the level number and unlocked count into static fields that DigitalTimer also reads, keeps
 * just the chosen level with Player at its start point, and switches between tilt and button
 * steering.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GamePlayController : MonoBehaviour
{
	public static int LevelNO;
	public static int UnLockedLev;
	public GameObject[] PlayerPositionAtStart;
	public GameObject[] LevelArr;
	public GameObject HelpDialogue;
	public UnityEngine.UI.Text HelpingText;
	public string[] HelpTextArr;
	public GameObject[] jeeps;
	public GameObject Player;

	public GameObject canOFF;
	public GameObject buttontilt;
	public GameObject buttons;
	void Start()
	{
		titleoff ();



		// Only the taxi chosen on the selection screen is shown, and it becomes Player.
		for (int i = 0; i < jeeps.Length; i++)
		{
			jeeps [i].SetActive (i == PlayerPrefs.GetInt ("SelectedTaxiNo"));
			if (jeeps [i].activeSelf) {
				Player = jeeps [i];
			}
		}
		LevelNO = PlayerPrefs.GetInt ("LevelNo");
		UnLockedLev = PlayerPrefs.GetInt ("UnLocked");

		// On a first run the saved count becomes 1, but UnLockedLev stays 0 until the next read.
		if (UnLockedLev == 0) {
			PlayerPrefs.SetInt ("UnLocked", 1);
		}

		Debug.Log ("Level No is &&&&& " + LevelNO);


		// Every level but LevelNO is destroyed; if LevelNO is out of range, all are destroyed and
		// Player is not moved.
		for (int i = 0, len = LevelArr.Length; i < len; i++) 
		{
			if (LevelNO == i) {
				Player.transform.localPosition = PlayerPositionAtStart [i].transform.position;
				Player.transform.localRotation = PlayerPositionAtStart [i].transform.localRotation;
				LevelArr [i].SetActive (true);
			} else {
				Destroy (LevelArr [i]);
			}
		}
	}

	void Update()
	{

	}


	void Help()
	{
		HelpingText.text = HelpTextArr [LevelNO];
		HelpDialogue.SetActive (true);
		Time.timeScale = 0.0001f;
	}



	public void titleOn()
	{
		RCC_Settings.instance.useAccelerometerForSteering = true;
		canOFF.SetActive (false);
		buttons.SetActive (true);
		buttontilt.SetActive (false);

	}
	public void titleoff()
	{
		RCC_Settings.instance.useAccelerometerForSteering = false;
		canOFF.SetActive (true);
		buttontilt.SetActive (true);
		buttons.SetActive (false);

	}
}

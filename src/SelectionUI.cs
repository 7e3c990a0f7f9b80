using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectionUI : MonoBehaviour {
	int LevelNO;
	int UnLockedLev;
	public GameObject[] LockedObjects;
	public GameObject LockedDialouge;
	/// <summary>
	/// Reads the same PlayerPrefs keys GamePlayController uses.
	/// </summary>
	void Awake()
	{
		LevelNO = PlayerPrefs.GetInt ("LevelNo");
		UnLockedLev = PlayerPrefs.GetInt ("UnLocked");

		if (UnLockedLev == 0)
		{
			PlayerPrefs.SetInt ("UnLocked" , 1);
		}
		Debug.Log ("Level No is &&&&& " + LevelNO);
		Debug.Log ("Unlocked Lev no is &&&&& " + UnLockedLev);
		// Re-read so a first-run value of 1 takes effect here.
		UnLockedLev = PlayerPrefs.GetInt ("UnLocked");//reassignment
	}

	// Use this for initialization
	void Start () {
	
		LockedDialouge.SetActive (false);
		// UnLocked 3 hides the locks on levels 0 to 2.
		for (int len = LockedObjects.Length, i = 0; i < len; i++) 
		{

			LockedObjects [i].SetActive (true);
			if (i < UnLockedLev) {
				LockedObjects[i].SetActive (false);
			}

			else if (i >= UnLockedLev)
			{
				LockedObjects[i].SetActive (true);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void LevelSeletedButtonPressed(int level)
	{

		
		// level is a zero-based index; it is saved for GamePlayController to read in the next
		// scene.
		if (level < UnLockedLev) {
			Time.timeScale = 1;
			LockedDialouge.SetActive (false);
			PlayerPrefs.SetInt ("LevelNo", level);
			SceneManager.LoadScene("LoadingScene2");	
			// Still runs because LoadScene completes on the next frame.
			AdManager.Instance.ShowAdMobInterstitial();
		} else {
			LockedDialouge.SetActive (true);
		}

	}

	public void LockedDialogueHiding ()
	{
		LockedDialouge.SetActive (false);
	}


	public void BackToMainMenuButtonPressed()
	{
		SceneManager.LoadScene ("CarSelection");
	}

}

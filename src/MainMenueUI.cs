/*
 * Restores normal time scale on start, since gameplay may have slowed it, and loads the loading
 * scene when play is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MainMenueUI : MonoBehaviour
{
	public GameObject LoadingScreen;
	public Texture2D ProgressBar;  
	private AsyncOperation async;

	void Start()
	{
		
	Time.timeScale = 1;
	
	}

public void PlayButtonClick()
{
		SceneManager.LoadScene ("LoadingScene");



}
}

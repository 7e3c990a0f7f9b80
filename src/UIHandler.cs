using UnityEngine;

/// <summary>
/// Shows the end-of-level panels; both stop play until a menu sets timeScale back to 1.
/// </summary>
public class UIHandler : MonoBehaviour
{
	public GameObject LevelFailedPanel;
	public GameObject LevelCompletePanel;

	public void TimeOver()
	{
		LevelFailedPanel.SetActive (true);
		Time.timeScale = 0;
	}

	public void GameComplete()
	{
		LevelCompletePanel.SetActive (true);
		// UnLocked counts the open levels, so the next level is LevelNO + 1; a replay never lowers it.
		if (PlayerPrefs.GetInt ("UnLocked") < GamePlayController.LevelNO + 2) {
			PlayerPrefs.SetInt ("UnLocked", GamePlayController.LevelNO + 2);
		}
		Time.timeScale = 0;
	}
}

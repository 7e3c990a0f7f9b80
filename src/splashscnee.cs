using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class splashscnee : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(nextscene());
        // Runs on every splash load, clearing the saved coin total and car purchase value.
        PlayerPrefs.SetInt("TotalCoinsEarned", 0);
        PlayerPrefs.SetInt("carBuyed", 0);
    }

    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator nextscene()
    {
        // Scaled time, so a timeScale of zero stalls the menu load.
        yield return new WaitForSeconds(2f);
        AdManager.Instance.ShowAdMobBanner();
        Application.LoadLevel(1);
    }
}

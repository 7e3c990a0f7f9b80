/*
 * Reacts to main-menu input: pressing Escape quits the application, and the public methods open
 * store or social pages in the browser.
 */
using UnityEngine;

public class MainMenuBackHandler : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // GetKeyDown is true only on the frame the key goes down, so each press requests quit
        // once; on Android the back button maps to Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("mainmenu Back");
            Application.Quit();
            // Application.Quit does not end the current frame, so this log can still run, and in
            // the Editor Quit is ignored.
            Debug.Log("mainmenu Back 2");
        }

    }

    public void facebook()
    {
        Application.OpenURL("https://web.facebook.com/Example-Games-100000000000000/");
    }

    public void googleplay()
    {
    }

    public void twitter()
    {
    }

    public void rateus()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.racinggame");
    }

    public void morefun()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=example-games");
    }
}

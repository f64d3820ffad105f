using StartApp;
using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour
{
    void Start()
    {
        StartAppWrapper.loadAd();
    }

    void Update()
    {
        // On Android, Escape is the back button.
        if (Input.GetKeyUp(KeyCode.Escape) == true)
        {
            // Show an ad on the back button (in case the user pressed back when an ad wasn't loaded)

            bool adDisplayed = StartAppWrapper.onBackPressed(gameObject.name);

            // The app quits only when no ad was shown on back.
            if (!adDisplayed)
            {
                exit();
            }
        }
    }

    void exit()
    {
        Application.Quit();
    }
}

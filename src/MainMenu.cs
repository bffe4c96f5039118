/*
 * Runs the main menu. Start logs analytics, shows Loading when the interstitial call returns true
 * and sets GameManager's ad flag. The buttons load Selection, open external links or quit, and
 * Escape toggles ExitScreen.
 */
using UnityEngine;
using Firebase.Analytics;
using UnityEngine.Analytics;

public class MainMenu : MonoBehaviour {
    public GameObject Loading;
    public GameObject ExitScreen;

    void Start()
    {
       
        FirebaseAnalytics.LogEvent("MainMenu");
        FirebaseAnalytics.SetCurrentScreen("MainMenu","MainMenu");
        Analytics.CustomEvent("Level_1");
        if (DMAD.Instance.ShowInterstitial("1"))
        {
            Loading.SetActive(true);
        }
        GameManager.Instance.isShowAd = true;
    }
  
    public void onPlayClick()
    {
        Application.LoadLevel("Selection");
       
    }
    void Update()
    {
        // Each Escape press flips ExitScreen, so a second press closes it just like the No button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (ExitScreen.activeSelf)
            {
                ExitScreen.SetActive(false);
            }
            else
                ExitScreen.SetActive(true);
        }
    }

    public void onMoreFunClick()
    {
        Application.OpenURL(DMAD.Instance.ShowMoreFun());
    }

    public void onRateUsClick()
    {
        Application.OpenURL(DMAD.Instance.ShowRateUs());
    }

    public void onYesClick()
    {
        // Quit has no effect when running in the editor.
        Application.Quit();
    }

    public void onNoClick()
    {
        ExitScreen.SetActive(false);
    }
}

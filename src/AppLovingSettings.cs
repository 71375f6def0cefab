/*
 * Initializes the AppLovin SDK and shows one interstitial ad per run of the game. Both steps are
 * skipped when the "NoAdverts" preference equals 1. The static shown flag is shared by every
 * instance, so only the first instance to reach Start shows an ad, and later instances deactivate
 * themselves in Awake.
 */
using UnityEngine;

public class AppLovingSettings : MonoBehaviour 
{   
    /// <summary>
    /// Static, so it keeps its value across scene loads for the life of the process; only Start
    /// sets it.
    /// </summary>
    public static bool shown;
    public bool inEditor;

    void Awake()
    {

        // A later copy turns its own object off, and because the object is inactive its Start does
        // not run.
        if(shown)
        {
            this.gameObject.SetActive(false);
        }

        if(!shown)
        {
            //Check if ads are disabled
            if(PlayerPrefs.GetInt("NoAdverts") == 1)
            {
                return;
            }

            // The SDK key is read from PlayerPrefs, so it must be stored there before this Awake
            // runs.
            AppLovin.SetSdkKey(PlayerPrefs.GetString("appLovinSDKkey"));
            AppLovin.InitializeSdk();
        }



    }

    void Start ()
    {
        if(inEditor)
        {
            print("IN EDITOR MODE - DISABLE FOR ADS");
        }

        if(!inEditor)
        {
            //Check if ads are disabled
            if(PlayerPrefs.GetInt("NoAdverts") == 1)
            {
                return;
            }

            //Show Add?
            if(!shown)
            {
                // Set before ShowAd so any later instance, whose Awake reads this flag, never
                // shows a second ad.
                shown = true;
                ShowAd();
                print("Showing AppLovin add");
            }
        }


    }

    public void ShowAd(){

        // Checked again here because ShowAd is public and can be called from outside Start.
        if(PlayerPrefs.GetInt("NoAdverts") == 1)
        {
            return;
        }

        Debug.Log("Applovin showAd() called");
        AppLovin.ShowInterstitial();
    }

}

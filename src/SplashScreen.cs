/*
 * Runs at launch: activates Play Games, loads the saved score, settings and achievements, applies
 * the ad, mute and auto-login settings, counts this start, saves, then moves on to the GameCore
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class SplashScreen : MonoBehaviour
{

    void Start()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();

        SaveAndLoad.LoadScore();
        // Settings must be loaded before the checks below, because they read GSettings.
        SaveAndLoad.LoadSettings();
        SaveAndLoad.LoadAchievements();

        if(GSettings.instance.showAds){
            Debug.Log("Initializing Ads");
            AdLoader.instance.LoadAds();
        }
        else{
            Debug.Log("Ads are Disabled");
        }

        if(GSettings.instance.mute){
            AudioListener.volume = 0f;
        }

        if(GSettings.instance.gPlayAutomaticLogin){
            GPlayBackgroundLogin.Login();
        }

        // startCount is the value RateAppCheck compares with nextRateAsk.
        GSettings.instance.startCount++;
        SaveAndLoad.SaveSettings();

        SceneManager.LoadScene("GameCore");
    }
}

/*
 * Keeps one interstitial and one bottom smart banner alive across scenes. LoadAds must run first,
 * because the show, hide and disable methods use the ad fields directly. A failed load, a shown
 * interstitial or an expired 90 s banner timer only sets a flag. The flagged ad is destroyed and
 * rebuilt when scene index 1 next loads.
 */
using UnityEngine;
using System.Collections;		// For coroutines
using UnityEngine.SceneManagement;
using System;						// So we can subscribe to the unchecked events
using GoogleMobileAds.Api;
using System.Collections.Generic;   // Add lists

public class AdLoader : MonoBehaviour {


	InterstitialAd interstitialAd;
	BannerView bannerAd;
    
	bool interstitialNeedsRefreshing;
	bool bannerNeedsRefreshing;
	bool bannerTimerRunning;
	bool interstitialGap;

	public static AdLoader instance { get; private set; }

	void Awake() {
		DontDestroyOnLoad(this.gameObject);
		instance = this;
	}

	void OnLevelWasLoaded(int level) {       // Checking whether we need to refresh adverts
		if (!GSettings.instance.showAds) {
			// Destroy(this) removes only this component. Any ads already created stay alive.
			Destroy(this);
			return;
		}
		// Rebuilding happens only on build index 1. The old ad is destroyed before the field is
		// replaced by a fresh one.
		if (level == 1) {
			if (bannerNeedsRefreshing) {
				bannerNeedsRefreshing = false;
				bannerAd.Destroy();
				LoadBannerAd();
			}
			if(interstitialNeedsRefreshing) {
				interstitialNeedsRefreshing = false;
				interstitialAd.Destroy();
				LoadInterstitialAd();
			}			
		}
	}

	AdRequest BuildAdRequest() {
		AdRequest request = new AdRequest.Builder()
			.AddTestDevice("YOUR_TEST_DEVICE_ID")
			.TagForChildDirectedTreatment(true)
			.Build();
		
		return request;
	}

	public void LoadInterstitialAd() {
		
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

		interstitialAd = new InterstitialAd(adUnitId);
		interstitialAd.OnAdFailedToLoad += InterstitialFailedToLoad;

		interstitialAd.LoadAd(BuildAdRequest());
	}

	void InterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs e) {	// Flag to refresh
		interstitialNeedsRefreshing = true;
	}

	// Create a smart banner at the bottom of the screen.
	public void LoadBannerAd() {
		
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

		bannerAd = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		bannerAd.OnAdFailedToLoad += BannerFailedToLoad;

		bannerAd.LoadAd(BuildAdRequest());
		// The banner loads hidden, and ShowBannerAd reveals it.
		bannerAd.Hide();

	}

	void BannerFailedToLoad(object sender, AdFailedToLoadEventArgs e) { // Flag to refresh
		bannerNeedsRefreshing = true;
	}

	public void LoadAds() {

		LoadBannerAd();

		LoadInterstitialAd();
	}

	public bool ShowInterstitialAd() { //Don't care if it doesn't load
		if (interstitialAd.IsLoaded()) {
			if (!interstitialGap) {
				interstitialAd.Show();
				// A shown interstitial is used up, so it is flagged to be reloaded on the next
				// index-1 load.
				interstitialNeedsRefreshing = true;
				interstitialGap = true;
				// For the next 90 s, later calls return false even when an ad is loaded.
				Invoke("InterstitialWaitTime", 90f);
				return true;
			}
			else {
				return false;
			}
		}
		else {
			return false;
		}
	}

	public void ShowBannerAd() {
		if (!bannerTimerRunning) {
			bannerTimerRunning = true;
			// Only one timer runs at a time. When it fires, the banner is only flagged, not
			// replaced at once.
			Invoke("BannerRefresh", 90f); // Need to refresh every 90 seconds
		}
		bannerAd.Show();
	}

	public void HideBannerAd() {
		bannerAd.Hide();
	}
	
	public void DisableAds() {
		interstitialAd.Destroy();
		bannerAd.Destroy();
		StopAllCoroutines();
		// Cancelling pending Invokes stops the gap and refresh callbacks from changing flags after
		// the ads are destroyed.
		CancelInvoke();
	}

	void BannerRefresh() {
			bannerNeedsRefreshing = true; 
			bannerTimerRunning = false;
	}

	void InterstitialWaitTime() {
		interstitialGap = false;
	}
}

/*
 * Handles mobile ads and survives scene loads through DontDestroyOnLoad. Start requests an
 * interstitial whose ad unit id is chosen by version. Update then tries every frame to show it as
 * soon as the plugin reports it loaded. A top smart-banner path is also built, with its own
 * request and show methods. All ad event handlers only print a log line.
 */
using System;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class Banner : MonoBehaviour {
	private Banner instance;
	BannerView bannerView;
	InterstitialAd interstitial;
	
	public bool canShow;
	public int version;
	
	private bool requested;
	
	void Start() {
		canShow = false;
		DontDestroyOnLoad (gameObject);
		// The request has to exist before Update's first call, because ShowInterstitial reads the
		// interstitial field without a null check.
		RequestInterstitial ();
	}
	
	void Update() {
		// Polls every frame. Each frame before loading finishes prints the not-ready line once.
		ShowInterstitial ();
	}
	
	void ShowBanner() {
		// Needs RequestBanner to have run first, since bannerView is only created there.
		bannerView.Show ();
	}
	
	void RequestBanner() {
		// Creates a smart-size banner anchored at the top, wires up every event to the logging
		// handlers, and starts loading it.
		const string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
        // Create a smart banner at the top of the screen.
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);	
        // Register for ad events.
        bannerView.AdLoaded += HandleAdLoaded;
        bannerView.AdFailedToLoad += HandleAdFailedToLoad;
        bannerView.AdOpened += HandleAdOpened;
        bannerView.AdClosing += HandleAdClosing;
        bannerView.AdClosed += HandleAdClosed;
        bannerView.AdLeftApplication += HandleAdLeftApplication;
		// Load a banner ad.
        bannerView.LoadAd(createAdRequest());
	}
	
	void RequestInterstitial() {
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID_1";
		// Versions 1, 2 and 3 pick their own ad unit id. Any other value, including the default 0,
		// falls back to the first id.
		switch (version){
		case 1: 
			adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID_1";
			break;
		case 2: 
			adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID_2"; 
			break;
		case 3: 
			adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID_3"; 
			break;
		default: 
			adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID_1"; 
			break;
		}
		
        // Create an interstitial.
		interstitial = new InterstitialAd(adUnitId);
        // Register for ad events.
        interstitial.AdLoaded += HandleInterstitialLoaded;
        interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.AdOpened += HandleInterstitialOpened;
        interstitial.AdClosing += HandleInterstitialClosing;
        interstitial.AdClosed += HandleInterstitialClosed;
        interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
        // Load an interstitial ad.
        interstitial.LoadAd(createAdRequest());
	}
	
	private AdRequest createAdRequest() {
		// Every banner and interstitial request is built here with the same keyword, targeting
		// fields and extra background colour.
		return new AdRequest.Builder()
			.AddKeyword("game")
			.SetGender(Gender.Male)
			.SetBirthday(new DateTime(1985, 1, 1))
			.TagForChildDirectedTreatment(false)
			.AddExtra("color_bg", "9B30FF")
			.Build();
	}
	
	void ShowInterstitial() {
        if(interstitial.IsLoaded()) {
        	interstitial.Show();
        } else {
            print("Interstitial is not ready yet.");
        }
	}
	
	#region Banner callback handlers
  
    public void HandleAdLoaded(object sender, EventArgs args) {
        print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args) {
        print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args) {
        print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args) {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args) {
        print("HandleAdLeftApplication event received");
    }
    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args) {
        print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args) {
        print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args) {
        print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args) {
        print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args) {
        print("HandleInterstitialLeftApplication event received");
    }

    #endregion
}

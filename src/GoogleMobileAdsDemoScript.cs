using UnityEngine;
using System.Collections;
using System;
using StartApp;


public class GoogleMobileAdsDemoScript : MonoBehaviour {

	private GoogleMobileAds.Api.BannerView bannerView;
	private GoogleMobileAds.Api.InterstitialAd interstitial;
	private GoogleMobileAds.Api.InterstitialAd interstitialVideo;

	private static GoogleMobileAdsDemoScript instance = null;


	// Use this for initialization
	void Start () {
		RequestBanner ();
		RequestInterstitial ();
		RequestInterstitialVideo ();

		StartAppWrapper.init();
		StartAppWrapper.loadAd();





		PlayerPrefs.SetInt ("TRUCK_1_STATUS", 0);
		PlayerPrefs.SetInt ("TRUCK_2_STATUS", 0);
		PlayerPrefs.SetInt ("TRUCK_3_STATUS", 0);
		PlayerPrefs.SetInt ("TRUCK_4_STATUS", 0);
		PlayerPrefs.SetInt ("TRUCK_5_STATUS", 0);
		PlayerPrefs.SetInt ("TRUCK_6_STATUS", 0);
		PlayerPrefs.SetInt ("TRUCK_7_STATUS", 0);
	}


	public void showAtartAppIntertial()
	{
		StartAppWrapper.showAd ();
		StartAppWrapper.init();
		StartAppWrapper.loadAd();
	}


	public void rateus()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.dalnemex.extremecarstuntcitydriving");
	}

	public void moregames()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=DALNEMEX+GAMES");
	}

	public static GoogleMobileAdsDemoScript Instance
	{
		get
		{
			return instance;
		}
	}


	void Awake()
	{
		if (instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad (this.gameObject);
	}




	public void showB () {
		bannerView.Show ();
	}
	public void HideBannerAds()
	{
		bannerView.Hide();
	}


	public void showI()
	{
		ShowInterstitial ();
	}
	public void showIV()
	{
		ShowInterstitialVideo ();
	}


	IEnumerator DisplatIntersial()
	{
		yield return new WaitForSeconds (2f);
	}

	IEnumerator DisplatIntersialVideo()
	{
		yield return new WaitForSeconds (2f);
	}


	private void RequestInterstitialVideo()
	{
		#if UNITY_ANDROID
		string adUnitId = "YOUR_INTERSTITIAL_VIDEO_AD_UNIT_ID";

		#else
		string adUnitId = "INSERT_INTERSTITIAL_AD_UNIT_ID_HERE";
		#endif


		// Initialize an InterstitialAd.
		this.interstitialVideo = new GoogleMobileAds.Api.InterstitialAd(adUnitId);

		// Register for ad events.
		this.interstitialVideo.AdLoaded += HandleInterstitialLoaded;
		this.interstitialVideo.AdFailedToLoad += HandleInterstitialFailedToLoad;
		this.interstitialVideo.AdOpened += HandleInterstitialOpened;
		this.interstitialVideo.AdClosing += HandleInterstitialClosing;
		this.interstitialVideo.AdClosed += HandleInterstitialClosed;
		this.interstitialVideo.AdLeftApplication += HandleInterstitialLeftApplication;

		// Load an interstitial ad.
		this.interstitialVideo.LoadAd(createAdRequest());
	}


	private void RequestBanner()
	{
		#if UNITY_ANDROID
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

		#else
		string adUnitId = "INSERT_BANNER_AD_UNIT_ID_HERE";
		#endif

		// Create a smart banner at the bottom of the screen.
		this.bannerView = new GoogleMobileAds.Api.BannerView(adUnitId, GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Bottom);
		// Register for ad events.
		this.bannerView.AdLoaded += HandleAdLoaded;
		this.bannerView.AdFailedToLoad += HandleAdFailedToLoad;
		this.bannerView.AdOpened += HandleAdOpened;
		this.bannerView.AdClosing += HandleAdClosing;
		this.bannerView.AdClosed += HandleAdClosed;
		this.bannerView.AdLeftApplication += HandleAdLeftApplication;
		// Load a banner ad.
		this.bannerView.LoadAd(createAdRequest());

	}

	private void RequestInterstitial()
	{
		#if UNITY_ANDROID
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	

		#else
		string adUnitId = "INSERT_INTERSTITIAL_AD_UNIT_ID_HERE";
		#endif
			

		// Initialize an InterstitialAd.
		this.interstitial = new GoogleMobileAds.Api.InterstitialAd(adUnitId);

		// Register for ad events.
		this.interstitial.AdLoaded += HandleInterstitialLoaded;
		this.interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		this.interstitial.AdOpened += HandleInterstitialOpened;
		this.interstitial.AdClosing += HandleInterstitialClosing;
		this.interstitial.AdClosed += HandleInterstitialClosed;
		this.interstitial.AdLeftApplication += HandleInterstitialLeftApplication;

		// Load an interstitial ad.
		this.interstitial.LoadAd(createAdRequest());
	}



	// Returns an ad request with custom ad targeting.
	private GoogleMobileAds.Api.AdRequest createAdRequest()
	{
		return new GoogleMobileAds.Api.AdRequest.Builder()
			.AddTestDevice("SIMULATOR")
			.AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
			.AddKeyword("game")
			.SetGender(GoogleMobileAds.Api.Gender.Male)
			.SetBirthday(new DateTime(1985, 1, 1))
			.TagForChildDirectedTreatment(false)
			.AddExtra("color_bg", "9B30FF")
			.Build();
	}


	private void ShowInterstitial()
	{
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}
		else
		{
			print("Interstitial is not ready yet.");
		}
	}

	private void ShowInterstitialVideo()
	{
		if (interstitialVideo.IsLoaded())
		{
			interstitialVideo.Show();
		}
		else
		{
			print("Interstitial is not ready yet.");
		}
	}





	#region Banner callback handlers

	public void HandleAdLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdLoaded event received.");
	}

	public void HandleAdFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print("HandleFailedToReceiveAd event received with message: "
			+ args.Message);
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdOpened event received");
	}

	void HandleAdClosing(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdClosing event received");
	}

	public void HandleAdClosed(object sender, EventArgs args) 
	{
		MonoBehaviour.print("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdLeftApplication event received");
	}

	#endregion

	#region Interstitial callback handlers

	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialLoaded event received.");
	}

	public void HandleInterstitialFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialFailedToLoad event received with message: "
			+ args.Message);
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialOpened event received");
	}

	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialClosing event received");
		interstitial.Destroy ();
		interstitialVideo.Destroy ();
		RequestInterstitial ();
		RequestInterstitialVideo ();
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialClosed event received");
		interstitial.Destroy ();
		interstitialVideo.Destroy ();
		RequestInterstitial ();
		RequestInterstitialVideo ();
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialLeftApplication event received");
		interstitial.Destroy ();
		interstitialVideo.Destroy ();
		RequestInterstitial ();
		RequestInterstitialVideo ();
	}
	#endregion
}

using UnityEngine;
using GoogleMobileAds.Api;
using System; //for event handler

/// <summary>
/// Ad singleton kept across scene loads; it owns one AdMob banner and one interstitial, and starts
/// the AppLovin SDK.
/// </summary>
public class AdManager : MonoBehaviour {

	private InterstitialAd interstitial;
	private BannerView bannerView;

	public string adMobBannerId;
	public string[] Admobeinter;
	public static AdManager Instance
	{
		get
		{
			if(instance == null)
			{
				return FindObjectOfType<AdManager>();
			}
			return instance;
		}
	}

	private static AdManager instance = null;
	private bool bannerDestroyed;

	void Awake()
	{
		// Must run before RegisterAdMobEvents, which subscribes to the interstitial's events and
		// needs it to exist.
		LoadInterstial(0);// AdMob Ad
		//banner1

		AdRequest request = new AdRequest.Builder().Build();

		bannerView = new BannerView(adMobBannerId, AdSize.Banner, AdPosition.Top);

		bannerView.LoadAd (request);


		RegisterAdMobEvents ();
		// The first instance is kept and survives scene changes; any later copy destroys its ads
		// and its GameObject.
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this);
		} else if (this != instance) {
			bannerView.Destroy ();
			interstitial.Destroy ();
			Destroy (gameObject);
			return;
		}
	}

	void Start () {

		//AppLovin
		AppLovin.SetSdkKey ("YOUR_APPLOVIN_SDK_KEY");
		// Preloading lets showApplovin find an interstitial ready on first use.
		AppLovin.InitializeSdk ();
		AppLovin.PreloadInterstitial ();
		AppLovin.LoadRewardedInterstitial ();
	}

	/// <summary>
	/// index must be within Admobeinter's length. Each call destroys and replaces the
	/// interstitial, so handlers on the old one do not carry over.
	/// </summary>
	public void LoadInterstial(int index)
	{
		if (interstitial != null)
			interstitial.Destroy ();
		interstitial = new InterstitialAd (Admobeinter[index]);
		AdRequest request = new AdRequest.Builder ().Build ();
		interstitial.LoadAd (request);
	}

	void RegisterAdMobEvents()
	{
		// banner
		bannerView.AdLoaded += AdMobEventHandler.HandleAdLoaded;//handler for event function
		bannerView.AdFailedToLoad += AdMobEventHandler.HandleAdFailedToLoad;
		bannerView.AdOpened += AdMobEventHandler.HandleAdOpened;
		bannerView.AdClosing += AdMobEventHandler.HandleAdClosing;
		bannerView.AdClosed += AdMobEventHandler.HandleAdClosed;
		bannerView.AdLeftApplication += AdMobEventHandler.HandleAdLeftApplication;

		//inter
		interstitial.AdLoaded += AdMobEventHandler.HandleAdLoaded;//handler for event function
		interstitial.AdFailedToLoad += AdMobEventHandler.HandleAdFailedToLoad;
		interstitial.AdOpened += AdMobEventHandler.HandleAdOpened;
		interstitial.AdClosing += AdMobEventHandler.HandleAdClosing;
		interstitial.AdClosed += AdMobEventHandler.HandleAdClosed;
		interstitial.AdLeftApplication += AdMobEventHandler.HandleAdLeftApplication;
	}

	public void ShowAdMobBanner() 
	{

		//SHOW THE BANNER
		if (bannerDestroyed) {
			bannerView = new BannerView(adMobBannerId, AdSize.Banner, AdPosition.Top);
			bannerView.LoadAd (new AdRequest.Builder().Build());
			bannerDestroyed = false;
		}
		bannerView.Show();

	}

	public void HideAdMobBanner() 
	{

		//HIDE THE BANNER
		bannerView.Hide ();
		// The banner is destroyed, not just hidden; ShowAdMobBanner builds a new one.
		bannerView.Destroy();
		bannerDestroyed = true;
	}


	//INTERSTITIAL ADS
	public void ShowAdMobInterstitial() 
	{
		// += adds handlers again on every call, banner included, with no check for an existing
		// subscription.
		RegisterAdMobEvents();//this tells the listener you want to listen
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		} else 
		{
			// No ad is shown this time; a fresh request is started for a later call.
			LoadInterstial (0);
		}
	
	}
	public void showApplovin()
	{
		AppLovin.ShowInterstitial ();
	}
	public void showApplovinRewardedVideo()
	{
		AppLovin.ShowRewardedInterstitial ();
		// Both the rewarded and the regular interstitial are requested here.
		AppLovin.ShowInterstitial ();
	}


	private void onModuleLoaded( String placement )
	{
		print( "Ad successfully loaded" ); // to console window
	} // interstitial and other ad types

	private void onModuleClosed( String placement )
	{
		// Starts loading the next AdMob interstitial once a placement closes.
		LoadInterstial (0);
	}

	private void onModuleFailed( String placement, string error, bool cached )
	{
		if( cached )
		{
			print( "Ad failed to cache" );
		}
		else
		{
			print( "Ad failed to load" );
		}
	}

	private void onModuleCached( String placement )
	{
		print( "Ad successfully cached" );
	}

	private void onMediaFinished( bool viewCompleted )
	{
	}
}

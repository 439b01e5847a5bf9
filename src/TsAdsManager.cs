/*
 * Wraps Google Mobile Ads banners and interstitials, Unity Ads and Chartboost behind static calls
 * that other scenes use. The first Start, guarded by FirstTimeFlag, copies inspector values into
 * static fields. It then creates and loads the banner and interstitial, and initializes the other
 * two networks. The banner and interstitial helpers work only after that first Start, since they
 * use its static objects. RateUs and LoadMoreFun open store pages unless GameManager's exit dialog
 * is enabled.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using ChartboostSDK;

public class TsAdsManager : MonoBehaviour {

	[Header("Google Ad Id's")]
	public string PSBannerID = string.Empty;
	[Space(8)]
	public string PSInterstitialID = string.Empty;
	[Space(8)]
	public string PSUnityID = string.Empty;
	[Space(20)]
	public string GooglePackage = string.Empty;

	[Header("Apple Ad Id's")]
	[Space(8)]
	public string APBannerID = string.Empty;
	[Space(8)]
	public string APInterstitialID = string.Empty;
	[Space(8)]
	public string APUnityID = string.Empty;
	[Space(8)]
	public string AppleURL = string.Empty;
	[Space(20)]
	public AMPosition BannerPosition;
	[Space(20)]
	public AccountName GameAccount;
	[Space(20)]
	public GameType GameGenre;
	public bool IOSBannerTest;
	
	/// <summary>
	/// Static copies of the inspector settings, so static methods can read them without an
	/// instance.
	/// </summary>
	static string AMInterstitialLoc = null;
	private static string AMBannerLoc = null;
	private static string AndroidUnityIDLoc;
	private static string IOSUnityIDLoc;
	private static string AppleUrlLoc;
	private static string BannerPosLoc;
	private static string GooglePackageLoc;
	private static string AccountNameLoc;
	private static string GameGenreLoc;
	private static bool BannerTestLoc;
	/// <summary>
	/// Static, so only the first TsAdsManager to run Start sets up ads; later instances, such as in
	/// reloaded scenes, skip setup.
	/// </summary>
	public static bool FirstTimeFlag = false;

	
	public static BannerView banner;
	public static InterstitialAd interstitial;

	// Use this for initialization
	void Start()
	{
		if (!FirstTimeFlag) {

			FirstTimeFlag = true;
			// Enums are stored by name and compared as strings later; for example, BannerPosition
			// Top becomes "Top".
			BannerPosLoc = BannerPosition.ToString ();
			AccountNameLoc = GameAccount.ToString ();
			GameGenreLoc = GameGenre.ToString ();
			// Google Ad Id's
			AMBannerLoc = PSBannerID;
			AMInterstitialLoc = PSInterstitialID;
			AndroidUnityIDLoc = PSUnityID;
			GooglePackageLoc = GooglePackage;

			// These read the static copies above, so the copies must be set first.
			InitializeAdmobBanner ();
			InitializeAdmobInterstitial ();
			InitializeUnityAds ();
			InitializeChartboost ();
		} 

		
	}
	
	
	
	//=========================Admob=========================================
	
	//============Banner=================
	
	
	private static void InitializeAdmobBanner()
	{	
		// Any position other than Top falls back to Bottom.
		if (BannerPosLoc.Equals ("Top")) {
			banner = new BannerView (AMBannerLoc, AdSize.SmartBanner, AdPosition.Top);
		} else {
			banner = new BannerView (AMBannerLoc, AdSize.SmartBanner, AdPosition.Bottom);
		}
		// Loads and shows at once, so the banner stays up until HideAdmob is called.
		banner.LoadAd (createAdRequest ());
		banner.Show ();
	}
	
	
	//============Interstitial=================
	
	
	public static void InitializeAdmobInterstitial()
	{
		// Creates and loads one interstitial, which ShowAdmobInterstitial later shows.
		interstitial = new InterstitialAd (AMInterstitialLoc);
		interstitial.LoadAd (createAdRequest ());
	}
	public static void ShowAdmobInterstitial()
	{
		interstitial.Show();
	}
	
	
	//=============Common Admob Settings=========
	
	static AdRequest createAdRequest()
	{

		// Game2D requests are tagged for child-directed treatment; Game3D and any other genre send
		// an untagged request.
		if (GameGenreLoc.Equals ("Game2D")) {
			return new AdRequest.Builder()
				.TagForChildDirectedTreatment (true)
				.Build();
		} else if (GameGenreLoc.Equals ("Game3D")) {
			return new AdRequest.Builder()
				.Build();
		} else {
			return new AdRequest.Builder()
				.Build();
		}
	}
	
	
	
	//========Admob Common Functions=========
	
	public static void VisibleAdmob()
	{
		banner.Show();
	}
	public static void HideAdmob()
	{
		banner.Hide();
	}
	
	
	
	
	//=========================Unity Ads=========================================
	
	
	
	public void InitializeUnityAds()
	{
		if (UnityEngine.Advertisements.Advertisement.isSupported) {
			// Initializes with the ID copied from PSUnityID, but only where Unity Ads is
			// supported.
			UnityEngine.Advertisements.Advertisement.Initialize(AndroidUnityIDLoc);
		}
		
	}
	
	//========Unity Ads Common Functions=========
	
	public static void ShowUnityAd() 
	{
		// Falls back to the AdMob interstitial when no Unity ad is ready.
		if (UnityEngine.Advertisements.Advertisement.IsReady()) {
			UnityEngine.Advertisements.Advertisement.Show();
		} else {
			ShowAdmobInterstitial();
		}
	}
	
	
	
	//===============================Chartboost=========================================
	
	//========Chartboost Common Functions=========
	
	private void InitializeChartboost()
	{
		// Caches an interstitial at the default location for ShowChartboost to display.
		Chartboost.cacheInterstitial(CBLocation.Default);
		
	}
	public static void ShowChartboost()
	{
		Chartboost.showInterstitial(CBLocation.Default);
	}


	//==============Additional Functions=================

	public static void RateUs()
	{
		// Does nothing while b_ExitDialogEnable is true; otherwise opens the Play Store listing
		// for GooglePackageLoc.
		if (!GameManager.Instance.b_ExitDialogEnable) {
			Application.OpenURL ("market://details?id=" + GooglePackageLoc);
		}
	}
	public static void LoadMoreFun()
	{
		if (!GameManager.Instance.b_ExitDialogEnable) {
			
			// Opens a store publisher search chosen by AccountNameLoc; a name matching no branch
			// opens nothing.
			if (AccountNameLoc.Equals ("JalvaNex")) {
				
				Application.OpenURL ("market://search?q=pub:JalvaNex");
				
			} else if (AccountNameLoc.Equals ("GarleTec")) {
				
				Application.OpenURL ("market://search?q=pub:GarleTec");
				
			} else if (AccountNameLoc.Equals ("BrameFen")) {
				
				Application.OpenURL ("market://search?q=pub:BrameFen");
				
			} else if (AccountNameLoc.Equals ("TalriZa")) {
				
				Application.OpenURL ("market://search?q=pub:TalriZa");
				
			} else if (AccountNameLoc.Equals ("BrataLio")) {
				
				Application.OpenURL ("market://search?q=pub:Top 3D Gamers");
				
			} else if (AccountNameLoc.Equals ("SelvaLin")) {
				
				Application.OpenURL ("market://search?q=pub:SelvaLin");
				
			} else if (AccountNameLoc.Equals ("RenbeBex")) {
				
				Application.OpenURL ("market://search?q=pub:RenbeBex");
				
			} else if (AccountNameLoc.Equals ("SyvaDor")) {
				
				Application.OpenURL ("market://search?q=pub:SyvaDor");
				
			}
		}
	}
}

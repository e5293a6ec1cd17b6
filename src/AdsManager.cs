/*
 * Serves AdMob banner and interstitial ads unless the saved NoAds preference is nonzero. Awake
 * creates that preference as 0 when it is missing. Only while it is 0 does Awake publish the
 * singleton and keep the object across scene loads. Start then builds the bottom banner and one
 * interstitial per configured ID and loads each one, and every load builds its request through
 * createAdRequest. An open interstitial freezes game time, and closing it restores time.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using UnityEngine.SceneManagement;
using System.Security.Cryptography;
using System.Text;

public class AdsManager : MonoBehaviour {

	public static AdsManager instance;

	[HideInInspector]
	public BannerView bannerView;

	[HideInInspector]
	public InterstitialAd[] interstitials;

	public string Banner_Id;

	public string[] Interstitial_Ids;

	[HideInInspector]
	public int scene_no=1;

	public bool test_mode;

	void Awake(){
		
		if(!PlayerPrefs.HasKey("NoAds"))
		{
			PlayerPrefs.SetInt("NoAds",0);
		}
		
		if(PlayerPrefs.GetInt("NoAds")==0)
		{
			// With ads disabled, instance is left unset.
			instance=this;	
			DontDestroyOnLoad (this.gameObject);
		}	
		
	}

	void Start(){

		if(PlayerPrefs.GetInt("NoAds")==0)
		{
			requestBanner();

			for (int i=0; i<Interstitial_Ids.Length; i++) {
				requestInterstitial (i);
			}
		}

	}

	void loadlevel()
	{
		SceneManager.LoadScene (1);
	}

	private void requestBanner()
	{
		// The interstitial slots are allocated here, one per ID, so requestBanner must run before
		// any requestInterstitial call.
		interstitials = new InterstitialAd[Interstitial_Ids.Length];

		if(bannerView==null)
			{
			bannerView = new BannerView (Banner_Id, AdSize.SmartBanner, AdPosition.Bottom);
			}

		loadBanner ();
	}

	void loadBanner(){
		if(bannerView!=null)
			bannerView.LoadAd (createAdRequest());
	}

	public void showBanner(){

		if (bannerView != null) {
			bannerView.Show ();
		}

	}

	public void hideBanner()
	{
		if (bannerView != null) {
			bannerView.Hide ();
		}
	}

	private void requestInterstitial(int index){



		// Handlers are attached only when a slot is first filled, so a repeated request reloads
		// the ad without subscribing twice.
		if (interstitials [index] == null) {
			
			interstitials[index] = new InterstitialAd(Interstitial_Ids[index]);

			// Called when the ad is shown.
			interstitials[index].OnAdOpening += HandleInterstitialOpened;
			// Called when the ad is closed.
			interstitials[index].OnAdClosed += HandleInterstitialClosed;

		}


		loadInterstitial(index);
	}

	public void loadInterstitial(int index){
		// Skips an ad that is already loaded, so calling this again after a load does nothing.
		if (interstitials [index] != null && !interstitials[index].IsLoaded() ) {
			interstitials[index].LoadAd(createAdRequest());

		}
	}
		
	public void showInterstitial(int index){


		// Does nothing while the ad has not finished loading.
		if (interstitials [index] != null && interstitials [index].IsLoaded ()) {
			
			interstitials[index].Show();
		
	}
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		// A zero timeScale stops motion that is scaled by Time.deltaTime, such as the birds'
		// flight, for as long as the ad is open.
		Time.timeScale = 0f;
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		Time.timeScale = 1f;
	}


	AdRequest createAdRequest()
	{
		string deviceID = string.Empty;

		// The hashed Android ID is added as a test device only in test mode.
		if (test_mode) {
			deviceID=GetAndroidAdMobID ();
		}

		return new AdRequest.Builder().AddTestDevice("SIMULATOR").
			AddTestDevice(deviceID).Build();
	}


	private string GetAndroidAdMobID() {
		AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject contentResolver = activity.Call<AndroidJavaObject>("getContentResolver");
		AndroidJavaObject settingsSecure = new AndroidJavaObject("android.provider.Settings$Secure");
		string androidId = settingsSecure.CallStatic<String>("getString", contentResolver, "android_id");

		return Md5Sum(androidId).ToUpper();
	}

	string Md5Sum(string strToEncrypt)
	{
		System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToEncrypt);

		// hash bytes
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(bytes);

		// Convert the hash bytes to a string (base 16)
		string hashString = "";

		for (int i = 0; i < hashBytes.Length; i++)
		{
			// Each byte becomes two lowercase hex digits, so 0x0A gives "0a" and the 16-byte
			// digest always yields 32 characters.
			hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}

		return hashString.PadLeft(32, '0');
	}
}

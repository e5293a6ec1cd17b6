using UnityEngine;
using GoogleMobileAds.Api;

public class VideoAds : MonoBehaviour {

	public static VideoAds instance;

	public string Video_Id;

	private RewardBasedVideoAd rewardBasedVideo;

	void Awake(){
		// Kept across scenes like AdsManager, since it lives in the splash scene.
		instance = this;
		DontDestroyOnLoad (this.gameObject);
	}

	void Start(){
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		loadad ();
	}

	public void loadad(){
		if (!rewardBasedVideo.IsLoaded ()) {
			rewardBasedVideo.LoadAd (new AdRequest.Builder ().Build (), Video_Id);
		}
	}

	public bool IsLoaded(){
		return rewardBasedVideo.IsLoaded ();
	}

	public void showad(){
		if (rewardBasedVideo.IsLoaded ()) {
			rewardBasedVideo.Show ();
		}
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		// Watching the whole video continues the game that just ended.
		GameGUI.instance.Rewardedcontinue ();
	}
}

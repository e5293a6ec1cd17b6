// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): no ad network, each request and show
// is printed as an [ads] line; an ad loads at once, and the user closes it in the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdSize { SmartBanner }

	public enum AdPosition { Bottom }

	public class AdRequest
	{
		public readonly List<string> testDevices = new List<string>();

		public class Builder
		{
			readonly AdRequest request = new AdRequest();

			public Builder AddTestDevice(string deviceId)
			{
				request.testDevices.Add(deviceId);
				return this;
			}

			public AdRequest Build() => request;
		}

		public override string ToString() => "test devices: " + string.Join(", ", testDevices);
	}

	public class BannerView
	{
		readonly string id;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { id = adUnitId; }

		public void LoadAd(AdRequest request) => Engine.Say("ads", "banner " + id + " loaded (" + request + ")");
		public void Show() => Engine.Say("ads", "banner " + id + " shown");
		public void Hide() => Engine.Say("ads", "banner " + id + " hidden");
	}

	public class InterstitialAd
	{
		readonly string id;
		bool loaded;
		public event EventHandler<EventArgs> OnAdOpening, OnAdClosed;

		public InterstitialAd(string adUnitId) { id = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			// Marks the ad loaded at once, where the plug-in loads over the network and IsLoaded
			// stays false until that ends.
			loaded = true;
			Engine.Say("ads", "interstitial " + id + " loaded (" + request + ")");
		}

		public bool IsLoaded() => loaded;

		public void Show()
		{
			loaded = false;
			Engine.Say("ads", "interstitial " + id + " shown");
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			Engine.Later(() =>
			{
				Engine.Say("ads", "interstitial " + id + " closed");
				OnAdClosed?.Invoke(this, EventArgs.Empty);
			});
		}
	}

	public class Reward : EventArgs { }

	public class RewardBasedVideoAd
	{
		bool loaded;
		public event EventHandler<Reward> OnAdRewarded;

		public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();

		public void LoadAd(AdRequest request, string adUnitId)
		{
			loaded = true;
			Engine.Say("ads", "rewarded video " + adUnitId + " loaded");
		}

		public bool IsLoaded() => loaded;

		public void Show()
		{
			loaded = false;
			Engine.Say("ads", "rewarded video shown");
			Engine.Later(() =>
			{
				Engine.Say("ads", "rewarded video watched: reward");
				OnAdRewarded?.Invoke(this, new Reward());
			});
		}
	}
}

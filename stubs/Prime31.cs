// Stand-in for the Prime31 Android plug-ins: Google billing (answers unpaid), Play Games Services,
// Facebook and Twitter. No store, server or account is reached; each call is printed as a tagged line.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class P31Error { }

	public class GooglePurchase
	{
		public string productId;
	}

	public class GoogleSkuInfo { }

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;

		internal static void billingSupported() => billingSupportedEvent?.Invoke();

		/// <summary>Nothing has been bought from this store: the inventory holds no purchase.</summary>
		internal static void queryInventorySucceeded() =>
			queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), new List<GoogleSkuInfo>());

		internal static void purchaseFailed(string error, int response) => purchaseFailedEvent?.Invoke(error, response);

		/// <summary>How the store reports a paid purchase. Only a test's own call makes one: the stand-in store is never paid.</summary>
		public static void purchaseSucceeded(GooglePurchase purchase) => purchaseSucceededEvent?.Invoke(purchase);
	}

	public static class GoogleIAB
	{
		public static void init(string publicKey)
		{
			Engine.Say("billing", "started");
			Engine.Later(GoogleIABManager.billingSupported);
		}

		public static void queryInventory(string[] skus)
		{
			Engine.Say("billing", "inventory asked for " + string.Join(", ", skus));
			GoogleIABManager.queryInventorySucceeded();
		}

		public static void purchaseProduct(string sku)
		{
			Engine.Say("billing", "purchase " + sku + ": not paid");
			GoogleIABManager.purchaseFailed("the purchase of " + sku + " was not paid", 1);
		}

		public static void consumeProduct(string sku) => Engine.Say("billing", "consumed " + sku);
	}

	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action<string, string> submitScoreFailedEvent;
		public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;

		internal static void authenticationSucceeded(string player) => authenticationSucceededEvent?.Invoke(player);

		internal static void submitScoreSucceeded(string leaderboardId, long score) =>
			submitScoreSucceededEvent?.Invoke(leaderboardId, new Dictionary<string, object> { { "score", score } });
	}

	/// <summary>A local leaderboard service: signing in always succeeds, each board keeps its best score; it answers after the call, as the service does.</summary>
	public static class PlayGameServices
	{
		static bool signedIn;
		static readonly Dictionary<string, long> boards = new Dictionary<string, long>();

		internal static void Reset()
		{
			signedIn = false;
			boards.Clear();
		}

		public static void authenticate()
		{
			signedIn = true;
			Engine.Say("games", "signed in");
			Engine.Later(() => GPGManager.authenticationSucceeded("player"));
		}

		public static bool isSignedIn() => signedIn;

		/// <summary>How the player signs out in the Play Games app. Only a test's own call does it.</summary>
		public static void signOut() => signedIn = false;

		public static void submitScore(string leaderboardId, long score, string scoreTag)
		{
			boards[leaderboardId] = Math.Max(score, boards.GetValueOrDefault(leaderboardId));
			Engine.Say("games", "score " + score + " submitted to " + leaderboardId);
			Engine.Later(() => GPGManager.submitScoreSucceeded(leaderboardId, score));
		}

		public static void showLeaderboards()
		{
			foreach (var board in boards)
				Engine.Say("games", "leaderboard " + board.Key + ": best " + board.Value);
			Engine.Say("games", "leaderboards shown");
		}
	}

	public static class FacebookManager
	{
		public static event Action sessionOpenedEvent;
		public static event Action<P31Error> loginFailedEvent;
		public static event Action<string> shareDialogSucceededEvent;
		public static event Action<P31Error> shareDialogFailedEvent;

		internal static void shareDialogSucceeded(string postId) => shareDialogSucceededEvent?.Invoke(postId);
	}

	public static class FacebookAndroid
	{
		static int posts;

		public static void init(bool printDebugLogs) => Engine.Say("facebook", "started");

		public static void showFacebookShareDialog(Dictionary<string, object> parameters)
		{
			foreach (var p in parameters)
				Engine.Say("facebook", "share " + p.Key + ": " + p.Value);
			FacebookManager.shareDialogSucceeded("post" + ++posts);
		}
	}

	public static class TwitterManager
	{
		public static event Action<string> loginSucceededEvent;
		public static event Action<string> loginFailedEvent;

		internal static void loginSucceeded(string username) => loginSucceededEvent?.Invoke(username);
	}

	public static class TwitterAndroid
	{
		public static void init(string consumerKey, string consumerSecret, string callbackUrlScheme) => Engine.Say("twitter", "started");

		public static void showLoginDialog(bool useExternalBrowserForAuthentication)
		{
			Engine.Say("twitter", "logged in");
			TwitterManager.loginSucceeded("player");
		}

		public static void postStatusUpdate(string status) => Engine.Say("twitter", "posted: " + status.Replace(Environment.NewLine, " | "));
	}
}

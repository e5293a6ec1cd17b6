/*
 * Tests of the menu scene that the shared setup opens. Each Fact drives the menu's button methods,
 * presses keys or runs frames, then checks which panels are active, the PlayerPrefs values and the
 * lines the services printed. Several Facts carry on into a game scene through StartWave or
 * loadscene to check that menu choices such as sound, gun control and upgrades take effect there.
 * Xunit builds a new instance for each Fact, so each one starts from the base constructor's reset.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void Splash_starts_the_services_and_opens_the_menu()
	{
		// The expected test device id is the uppercase hex MD5 of the UTF-8 bytes of androidId, so
		// the check holds whatever id the device reports.
		var device = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(AndroidJavaObject.androidId)));
		Assert.Contains("[ads] banner banner-id loaded (test devices: SIMULATOR, " + device + ")", Said);
		Assert.Contains("[ads] interstitial interstitial-id loaded", Said);
		Assert.True(VideoAds.instance.IsLoaded());
		Assert.Contains("[billing] inventory asked for coins_500", Said);
		Assert.Contains("[games] signed in", Said);
		Assert.Contains("[facebook] started", Said);
		Assert.Contains("[twitter] started", Said);
		// Loading opens the menu at 3 s, Social opens it again at 4 s.
		Assert.Equal(2, Count("[scene] 1"));
		Assert.Equal(1, Scene);
	}

	[Fact]
	public void Menu_moves_through_its_screens_and_back()
	{
		Assert.Contains("[ads] banner banner-id shown", Said);
		Assert.False(menu.pointspanel.activeSelf);
		// Play swaps the main panel for the mode panel and brings up the points panel, and Escape
		// reverses all three.
		menu.playpressed();
		Assert.True(menu.modepanel.activeSelf);
		Assert.False(menu.menupanel.activeSelf);
		Assert.True(menu.pointspanel.activeSelf);
		Key(KeyCode.Escape);
		Assert.True(menu.menupanel.activeSelf);
		Assert.False(menu.modepanel.activeSelf);
		Assert.False(menu.pointspanel.activeSelf);

		// The info button opens the gun info panel and hides the points panel. Its own button then
		// returns to the menu.
		menu.maininfopressed();
		Assert.True(menu.guninfopanel.activeSelf);
		Assert.False(menu.pointspanel.activeSelf);
		menu.guninfopressed();
		Assert.False(menu.guninfopanel.activeSelf);
		Assert.True(menu.menupanel.activeSelf);

		menu.settingpressed();
		Assert.True(menu.settingpanel.activeSelf);
		menu.storepressed();
		Assert.True(menu.storepanel.activeSelf);

		// The prefs are written before the second playpressed and the texts are checked after it,
		// so the points panel must show these values as plain numbers once it opens.
		PlayerPrefs.SetInt("TotalScore", 120);
		PlayerPrefs.SetInt("InfinityScore", 70);
		PlayerPrefs.SetInt("TotalCoins", 45);
		menu.playpressed();
		Assert.Equal(new[] { "120", "70", "45" }, new[] { menu.classicscore.text, menu.infinityscore.text, menu.coin.text });
	}

	[Fact]
	public void Back_at_the_bottom_asks_to_exit_and_is_ignored_while_loading()
	{
		// With only the main menu open, Escape shows the exit panel. No hides it and keeps the
		// menu, while exit and then Yes set Engine.quit.
		Key(KeyCode.Escape);
		Assert.True(menu.exitpanel.activeSelf);
		menu.nopressed();
		Assert.False(menu.exitpanel.activeSelf);
		Assert.True(menu.menupanel.activeSelf);
		menu.exitpressed();
		menu.yespressed();
		Assert.True(Engine.quit);

		// Once loadscene has started the loading panel, Escape must leave that panel up and must
		// not fall back to the gun panel.
		menu.playpressed();
		menu.modepressed(1);
		menu.wavepressed(0);
		menu.loadscene();
		Key(KeyCode.Escape);
		Assert.True(menu.loadingpanel.activeSelf);
		Assert.False(menu.gunpanel.activeSelf);
	}

	[Fact]
	public void Sound_switch_stops_the_music_and_the_game_sounds()
	{
		// Switching sound off writes 0 to the Sound pref and stops the menu music, and after that
		// a shot in a wave prints no fire sound.
		var music = menu.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		menu.soundpressed();
		Assert.Equal(0, Pref("Sound"));
		Assert.False(music.isPlaying);
		StartWaveAndShoot();
		Assert.DoesNotContain("[sound] fire", Said);

		// Home and one frame return to the menu scene, so menu and its AudioSource are found
		// afresh. The second press turns sound back on.
		gui.homepressed();
		Engine.Step(0.02f);
		menu.soundpressed();
		Assert.Equal(1, Pref("Sound"));
		Assert.True(menu.GetComponent<AudioSource>().isPlaying);
		StartWaveAndShoot();
		Assert.Contains("[sound] fire", Said);
	}

	/// <summary>
	/// Starts wave 1 and shoots once at the player's own position, only to make the gun play its
	/// sound.
	/// </summary>
	static void StartWaveAndShoot()
	{
		StartWave(0);
		Shoot(GameObject.Find("Player"));
	}

	[Fact]
	public void Gun_control_drag_shows_the_crosshair_moved_by_the_joystick()
	{
		// tickpressed chooses drag control: GunControl becomes 1, the drag tick shows, and the
		// game later shows a fire button and no tap hint.
		menu.tickpressed();
		Assert.Equal(1, Pref("GunControl"));
		Assert.True(menu.dragtick.activeSelf);
		Assert.False(menu.taptick.activeSelf);
		StartWave(0);
		Assert.True(gui.firebutton.activeSelf);
		Assert.False(gui.tap.activeSelf);
		var crosshair = GameObject.Find("crosshair");
		Assert.NotNull(crosshair);
		// A full right axis for one second moves the crosshair to about x 2, checked to one
		// decimal place. Ten more seconds hold it at the camera's right viewport edge, so its
		// travel stops there.
		Input.SetAxis("Horizontal", 1);
		Engine.Run(1);
		Assert.Equal(2, crosshair.transform.position.x, 1);
		Engine.Run(10);
		Assert.Equal(Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 0)).x, crosshair.transform.position.x, 3);
	}

	[Fact]
	public void Rate_us_and_more_games_open_their_pages()
	{
		// Both buttons only open pages, so the test looks for the printed url lines.
		menu.rateuspressed();
		menu.morepressed();
		Assert.Contains("[url] https://example.com/rate", Said);
		Assert.Contains("[url] https://example.com/more", Said);
	}

	[Fact]
	public void Leaderboard_submits_only_scores_that_beat_the_last()
	{
		// Only the classic score is set here, so only board-classic gets a submission, and 300 is
		// stored as last_leader_score.
		PlayerPrefs.SetInt("TotalScore", 300);
		menu.leaderboardpressed();
		Engine.Step(0.02f);
		Assert.Contains("[games] score 300 submitted to board-classic", Said);
		Assert.DoesNotContain("submitted to board-endless", Said);
		Assert.Contains("[games] leaderboard board-classic: best 300", Said);
		Assert.Equal(300, Pref("last_leader_score"));

		// A second press with the same classic score sends nothing more to board-classic. The
		// endless score of 90 is sent and kept in last_leader_score2, and each press shows the
		// boards once.
		PlayerPrefs.SetInt("InfinityScore", 90);
		menu.leaderboardpressed();
		Engine.Step(0.02f);
		Assert.Equal(1, Count("submitted to board-classic"));
		Assert.Contains("[games] score 90 submitted to board-endless", Said);
		Assert.Equal(90, Pref("last_leader_score2"));
		Assert.Equal(2, Count("[games] leaderboards shown"));

		// Signed out: the boards show once sign-in is answered and then the new best's submission.
		PlayGameServices.signOut();
		PlayerPrefs.SetInt("InfinityScore", 120);
		menu.leaderboardpressed();
		// A tenth of a second of frames, not one step, gives the sign-in answer time to arrive
		// before the checks.
		Engine.Run(0.1f);
		Assert.Contains("[games] score 120 submitted to board-endless", Said);
		Assert.Equal(3, Count("[games] leaderboards shown"));
	}

	[Fact]
	public void Sharing_gives_coins()
	{
		// Starting from no coins, the Facebook share adds 50 and the tweet adds 25, so the totals
		// read 50 and then 75.
		menu.facebookpressed();
		Assert.Contains("[facebook] share contentURL: https://example.com/game", Said);
		Assert.Equal(50, Pref("TotalCoins"));
		menu.twitterpressed();
		Assert.Contains("[twitter] posted: Bird hunt | https://example.com/game", Said);
		Assert.Equal(75, Pref("TotalCoins"));
	}

	[Fact]
	public void Store_purchase_is_unpaid_and_only_a_reported_purchase_credits_coins()
	{
		// buypressed(0) asks billing for coins_500, which prints not paid and leaves coins at 0.
		// Only purchaseSucceeded credits the product's amount, here 1200, and consumes the
		// product.
		menu.storepressed();
		menu.buypressed(0);
		Assert.Contains("[billing] purchase coins_500: not paid", Said);
		Assert.Contains("[log] purchaseFailedEvent: ", Said);
		Assert.Equal(0, Pref("TotalCoins"));

		GoogleIABManager.purchaseSucceeded(new GooglePurchase { productId = "coins_1200" });
		Assert.Equal(1200, Pref("TotalCoins"));
		Assert.Contains("[billing] consumed coins_1200", Said);
	}

	[Fact]
	public void Gun_upgrades_spend_coins_and_the_reload_upgrade_shortens_the_reload()
	{
		// 400 coins pay 150 for the reload upgrade, which leaves 250. The bullet upgrade then
		// costs 250 and leaves 0, and each upgrade fills its bar by one step.
		PlayerPrefs.SetInt("TotalCoins", 400);
		// modepressed(2) opens the gun panel. Right and left switch between its two halves and
		// swap which arrow shows.
		menu.modepressed(2);
		menu.rightpressed();
		Assert.True(menu.secondhalf.activeSelf && menu.leftbutton.activeSelf);
		Assert.False(menu.firsthalf.activeSelf || menu.rightbutton.activeSelf);
		menu.leftpressed();
		Assert.True(menu.firsthalf.activeSelf && menu.rightbutton.activeSelf);

		menu.reloadupgrade();
		Assert.Equal(new[] { 1, 250 }, new[] { Pref("ReloadSound"), Pref("TotalCoins") });
		Assert.Equal(0.3f, menu.reloadimage.fillAmount);
		Assert.Equal("300 Coins", menu.reloadtext.text);
		menu.bulletupgrade();
		Assert.Equal(new[] { 3, 0 }, new[] { Pref("Bullets"), Pref("TotalCoins") });
		Assert.Equal(0.25f, menu.bulletimage.fillAmount);

		// Three shots use up the upgraded clip, and half a second later the reload plays the
		// upgraded reload1 sound.
		menu.loadscene();
		Engine.Run(4);
		for (int shot = 0; shot < 3; shot++)
			Shoot(GameObject.Find("Player"));
		Engine.Run(0.5f);
		Assert.Contains("[sound] reload1", Said);
	}

	[Fact]
	public void Upgrade_with_too_few_coins_leads_to_the_store()
	{
		// 100 coins pay for neither upgrade. The reload press shows the less-coins panel, which
		// leads on to the store, and the bullet press leaves Bullets at 1 and the coins at 100.
		PlayerPrefs.SetInt("TotalCoins", 100);
		menu.modepressed(2);
		menu.reloadupgrade();
		Assert.Equal(0, Pref("ReloadSound"));
		Assert.True(menu.lesscoinpanel.activeSelf);
		menu.getcoinpressed();
		Assert.True(menu.storepanel.activeSelf);
		menu.bulletupgrade();
		Assert.Equal(1, Pref("Bullets"));
		Assert.Equal(100, Pref("TotalCoins"));
	}

	[Fact]
	public void Screenshot_key_in_menu_and_game()
	{
		// Space takes a screenshot both in the menu and during a wave, and each one prints a
		// screenshot line.
		Key(KeyCode.Space);
		Assert.Equal(1, Count("[screenshot]"));
		StartWave(0);
		Key(KeyCode.Space);
		Assert.Equal(2, Count("[screenshot]"));
	}
}

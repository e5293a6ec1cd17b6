/*
 * Tests of the game scenes. Waves are started through the base class's menu helpers, birds are
 * found by tag and shot at their screen position, and frames are run so that timers, spawns and
 * panels move on. The checks read the GUI's texts and panels, Time.timeScale, PlayerPrefs and the
 * printed service lines. Some tests set gui fields such as duckscount or lifecount directly, so an
 * ending can be reached without playing it out.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
	[Fact]
	public void Wave_of_shot_ducks_completes_saves_and_leads_to_the_next()
	{
		// Wave 1 opens scene 2 and hides the banner. Without the drag setting, no fire button
		// shows.
		StartWave(0);
		Assert.Equal(2, Scene);
		Assert.Contains("[ads] banner banner-id hidden", Said);
		Assert.False(gui.firebutton.activeSelf);
		// The duck's x changes within half a second, so it is already flying before it is shot.
		var duck = WaitFor("Duck", 3);
		var start = duck.transform.position;
		Engine.Run(0.5f);
		Assert.NotEqual(start.x, duck.transform.position.x);

		// A shot duck adds 5 coins and brings up the dog. By 3.5 s later the wave's second duck is
		// there.
		Shoot(duck);
		Assert.Equal("5", gui.coinstext.text);
		Assert.True(GameObject.Find("Player").GetComponent<Player>().dog.activeSelf);
		Engine.Run(3.5f);
		Shoot(WaitFor("Duck", 3));
		Engine.Run(4);
		Assert.True(gui.wavecompletepanel.activeSelf);
		Assert.Equal("2", gui.wavecompletehittext.text);
		Assert.Equal("10", gui.coinstext.text);
		// Stars run from 1 to 3, and each star gives 20 score and 10 coins, so 2 stars save a
		// total score of 40 and 20 coins. Finishing wave 1 unlocks wave index 1.
		int stars = Pref("0Stars");
		Assert.InRange(stars, 1, 3);
		Assert.Equal((20 * stars).ToString(), gui.wavecompletescoretext4.text);
		Assert.Equal(20 * stars, Pref("TotalScore"));
		Assert.Equal(10 * stars, Pref("TotalCoins"));
		Assert.Equal(1, Pref("UnlockedWaveIndex"));

		// Next wave raises GameValues.wavenum to 2, and that wave's total shows 4 ducks.
		gui.nextwavepressed();
		Engine.Step(0.02f);
		Assert.Equal(2, GameValues.wavenum);
		Assert.Equal("4", gui.totalducktext.text);
	}

	[Fact]
	public void Wave_ducks_stay_on_their_flight_and_three_fly_until_one_is_shot()
	{
		// Twelve seconds into wave 2, three ducks are flying. Each keeps moving inside
		// BoundryPosition's x range, and five seconds after one is shot the count is back to
		// three.
		StartWave(1);
		Engine.Run(12);
		var ducks = GameObject.FindGameObjectsWithTag("Duck");
		Assert.Equal(3, ducks.Length);
		var x = ducks.Select(d => d.transform.position.x).ToArray();
		Engine.Run(0.2f);
		for (int i = 0; i < 3; i++)
		{
			Assert.NotEqual(x[i], ducks[i].transform.position.x);
			Assert.InRange(ducks[i].transform.position.x, BoundryPosition.instance.minX, BoundryPosition.instance.maxX);
		}
		Shoot(ducks[0]);
		Engine.Run(5);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Duck").Length);
	}

	[Fact]
	public void Wave_ends_when_time_runs_out_or_an_enemy_is_shot()
	{
		// 13.5 s with no hits ends wave 1 showing 0 hits. In wave 5 an enemy appears within 22 s;
		// shooting it sets isgameover at once, and the panel is up within 2 s.
		StartWave(0);
		Engine.Run(13.5f);
		Assert.True(gui.gameoverpanel.activeSelf);
		Assert.Equal("0", gui.gameoverhittext.text);

		gui.homepressed();
		Engine.Step(0.02f);
		StartWave(4);
		var enemy = WaitFor("Enemy", 22);
		Engine.Run(0.5f);
		Shoot(enemy);
		Assert.True(gui.isgameover);
		Engine.Run(2);
		Assert.True(gui.gameoverpanel.activeSelf);
	}

	[Fact]
	public void Last_wave_completes_the_game()
	{
		// Index 19 is wave 20. With duckscount set one short of the total, a single hit finishes
		// the wave and shows the game-complete panel instead of wave-complete.
		StartWave(19);
		gui.duckscount = GameValues.totalducks - 1;
		Shoot(WaitFor("Duck", 3));
		Engine.Run(4);
		Assert.True(gui.gamecompletepanel.activeSelf);
		Assert.False(gui.wavecompletepanel.activeSelf);
		Assert.Equal("20", gui.gamecompletescoretext2.text);
	}

	[Fact]
	public void Endless_pairs_level_up_after_ten_ducks()
	{
		// With 9 bullets the tenth shot comes after a two-second wait for the reload. Five pairs
		// make ten ducks at 10 points each, so the score is 100 and the level reads 2x, and its
		// text is gone 3.5 s later.
		PlayerPrefs.SetInt("Bullets", 9);
		StartEndless();
		Assert.Equal(3, Scene);
		Assert.Equal("5", gui.lifetext.text);
		for (int pair = 0, shots = 0; pair < 5; pair++)
		{
			// Ducks whose collider is disabled are left out, so each round counts just the two
			// ducks still to shoot.
			var ducks = GameObject.FindGameObjectsWithTag("Duck2").Where(d => d.GetComponent<CircleCollider2D>().enabled).ToArray();
			Assert.Equal(2, ducks.Length);
			foreach (var duck in ducks)
			{
				// Nine bullets, then the gun reloads.
				Engine.Run(++shots == 10 ? 2 : 0.02f);
				Shoot(duck);
			}
			Engine.Run(2.1f);
		}
		Assert.Equal("100", gui.scoretext.text);
		Assert.Equal("2x", gui.levelXtext.text);
		Assert.True(gui.leveluptext.gameObject.activeSelf);
		Engine.Run(3.5f);
		Assert.False(gui.leveluptext.gameObject.activeSelf);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Duck2").Length);
	}

	[Fact]
	public void Endless_escaped_duck_costs_a_life_and_the_ostrich_gives_three()
	{
		StartEndless();
		// Up to 30 s of frames wait for a duck to escape and drop the lives from 5 to 4.
		for (int i = 0; i < 300 && gui.lifecount == 5; i++)
			Engine.Run(0.1f);
		Assert.Equal("4", gui.lifetext.text);

		GameObject ostrich = null;
		// Lives are cut from 2 to 1 again and again, up to 50 times, until the ostrich tagged
		// Friend appears. Shooting it adds three lives, so 1 becomes 4.
		for (int i = 0; i < 50 && ostrich == null; i++)
		{
			gui.lifecount = 2;
			gui.reducelife(1);
			ostrich = WaitFor("Friend", 0.02f);
		}
		Engine.Run(0.1f);
		Shoot(ostrich);
		Assert.Equal("4", gui.lifetext.text);
	}

	[Fact]
	public void Endless_game_over_when_the_lives_run_out()
	{
		StartEndless();
		// From one life, reducelife(1) reaches zero, and within 1.1 s the game-over panel shows
		// level 1.
		gui.lifecount = 1;
		gui.reducelife(1);
		Engine.Run(1.1f);
		Assert.True(gui.gameoverpanel.activeSelf);
		Assert.Equal("1", gui.gameoverleveltext.text);
	}

	[Fact]
	public void Game_over_continues_for_coins_or_shows_the_less_coins_panel()
	{
		// 60 coins pay 50 for one continue, which leaves 10 and shows an interstitial. The next
		// frame sets time running again and the timer is no longer 00. At the second game over the
		// coins are too few, and ok returns to the game-over panel.
		PlayerPrefs.SetInt("TotalCoins", 60);
		StartWave(0);
		Engine.Run(15);
		Assert.Equal(0, Time.timeScale);
		gui.continuepressed();
		Assert.Equal(10, Pref("TotalCoins"));
		Assert.False(gui.gameoverpanel.activeSelf);
		Assert.Contains("[ads] interstitial interstitial-id shown", Said);
		Engine.Step(0.02f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(gui.isgameover);
		Assert.NotEqual("00", gui.secondtext.text);

		Engine.Run(15);
		gui.continuepressed();
		Assert.True(gui.lesscoinpanel.activeSelf);
		Assert.False(gui.gameoverpanel.activeSelf);
		gui.okpressed();
		Assert.True(gui.gameoverpanel.activeSelf);
	}

	[Fact]
	public void Game_over_continues_after_a_rewarded_video_then_pause_restart_and_home()
	{
		// The second game-over button offers a rewarded video, and watching it continues the wave
		// like a paid continue. The pause that follows holds the timer text for 2 s.
		StartWave(0);
		Engine.Run(15);
		Assert.True(gui.gameoverbuttons[1].activeSelf);
		gui.CallRewardedAds();
		Engine.Step(0.02f);
		Assert.Contains("[ads] rewarded video watched: reward", Said);
		Assert.False(gui.gameoverpanel.activeSelf);
		Assert.False(gui.isgameover);
		Assert.Equal(1, Time.timeScale);

		gui.pausepressed();
		Assert.True(gui.gamepausepanel.activeSelf);
		var seconds = gui.secondtext.text;
		Engine.Run(2);
		Assert.Equal(seconds, gui.secondtext.text);
		gui.resumepressed();
		Assert.Equal(1, Time.timeScale);

		// Restart loads scene 2 again, which makes two scene 2 loads, and home returns to scene 1.
		gui.restartpressed();
		Engine.Step(0.02f);
		Assert.Equal(2, Count("[scene] 2"));
		gui.homepressed();
		Engine.Step(0.02f);
		Assert.Equal(1, Scene);
	}

	[Fact]
	public void Interstitial_stops_game_time_while_open_and_not_with_no_ads()
	{
		// Restart shows one interstitial, which closes a frame later, and while one is open
		// timeScale is 0. After NoAds is set, pressing home raises the shown count to 2.
		StartWave(0);
		gui.restartpressed();
		Assert.Equal(1, Count("[ads] interstitial interstitial-id shown"));
		Engine.Step(0.02f);
		Assert.Contains("[ads] interstitial interstitial-id closed", Said);
		AdsManager.instance.showInterstitial(0);
		Assert.Equal(0, Time.timeScale);
		Engine.Step(0.02f);
		Assert.Equal(1, Time.timeScale);

		PlayerPrefs.SetInt("NoAds", 1);
		gui.homepressed();
		Assert.Equal(2, Count("[ads] interstitial interstitial-id shown"));
	}

	[Fact]
	public void Background_changes_every_five_waves()
	{
		// Index 5 is wave 6, and its background sprite is named background1.
		StartWave(5);
		Assert.Equal("background1", GameObject.Find("background").GetComponent<Image>().sprite.name);
	}
}

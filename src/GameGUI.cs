/*
 * Runs the in-game HUD and end-of-round screens in two modes chosen by GameValues.levelno. Level 1
 * is a timed wave where each kill earns 5 coins; any other value is a lives-based endless mode
 * that scores kills by a multiplier. Other scripts report events through the static instance
 * (updatescore, reducelife, reducebullets), which update text, set isgameover and schedule result
 * panels with Invoke delays. Result methods add score and coins to PlayerPrefs through
 * pointscalculation, and the continue methods subtract kill-based amounts again. Pausing and
 * result screens stop play with Time.timeScale, which each button handler restores before loading
 * a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameGUI : MonoBehaviour {

	public GameObject gameoverpanel;
	public GameObject gamecompletepanel;
	public GameObject gamepausepanel;
	public GameObject wavecompletepanel;

	public GameObject[] gameoverbuttons;
	public GameObject gamecompletebuttons;
	public GameObject wavecompletebuttons;

	public GameObject starspanel;
	public GameObject lesscoinpanel;

	public GameObject star1;
	public GameObject star2;
	public GameObject star3;


	public GameObject firebutton;
	public GameObject tap;

	public GameObject lifeanim;
	GameObject[] ducks;

	public Text minuttext;
	public Text secondtext;
	public Text totalducktext;
	public Text duckskilledtext;
	public Text coinstext;
	public Text scoretext;
	public Text lifetext;
	public Text bullettext;

	public Text gameoverhittext;
	public Text gameoverscoretext;
	public Text gameovercoinstext;
	public Text gameoverleveltext;
	public Text gameoverbirdshittext;


	public Text wavecompletehittext;
	public Text wavecompletescoretext1;
	public Text wavecompletescoretext2;
	public Text wavecompletescoretext3;
	public Text wavecompletescoretext4;
	public Text wavecompletecoinstext1;
	public Text wavecompletecoinstext2;
	public Text wavecompletecoinstext3;

	public Text gamecompletehittext;
	public Text gamecompletescoretext1;
	public Text gamecompletescoretext2;
	public Text gamecompletescoretext3;
	public Text gamecompletescoretext4;
	public Text gamecompletecoinstext1;
	public Text gamecompletecoinstext2;
	public Text gamecompletecoinstext3;

	public Text leveluptext;
	public Text levelXtext;

	public Text reloadingtext;

	public Image[] duckimages;
	public Sprite duckalivesprite;
	public Sprite duckdeadsprite;


	/// <summary>
	/// Seconds left in level 1, recomputed every frame from totaltime; the star calculations and
	/// both continue paths also read it.
	/// </summary>
	float remainingtime;
	float totaltime;
	int minut;
	int second;
	[HideInInspector]
	public int duckscount;
	[HideInInspector]
	public int birdscount;
	[HideInInspector]
	public int duckspawncount;
	[HideInInspector]
	public int duckskilledcount;
	/// <summary>
	/// Endless-mode score multiplier; it starts at 1 and rises by one every 10 kills.
	/// </summary>
	int levelXcount=1;
	[HideInInspector]
	public int lifecount;
	int coins;
	int score;
	[HideInInspector]
	public bool isgameover;
	/// <summary>
	/// Assigned in Start so other scripts can report kills and hits; only the most recently started
	/// GameGUI is kept.
	/// </summary>
	public static GameGUI instance;
	BirdsManager birdmanager;
	int stars;

	public GameObject leftStar;
	public GameObject centerStar;
	public GameObject rightStar;


	// Use this for initialization
	void Start () {
		instance=this;
		// Passing 0 shows the full GameValues.reloadcapacity as the bullet count.
		reducebullets (0);

		if (GameValues.levelno == 1) {
			totalducktext.text = GameValues.totalducks.ToString ();
			totaltime = GameValues.time;
		} else {
			
			// Only the endless mode looks up BirdsManager, so birdmanager stays null in level 1.
			birdmanager = GameObject.Find ("BirdsManager").GetComponent<BirdsManager> ();
			levelXtext.text = levelXcount + "x";
			lifecount = 5;
			lifetext.text = lifecount.ToString ();
        }


		if (GameValues.isdrag) {
			tap.SetActive (false);
		} else {
			firebutton.SetActive (false);
		}



		AdsManager.instance.hideBanner ();
		AdsManager.instance.loadInterstitial(0);
		VideoAds.instance.loadad ();
	}
	
	// Update is called once per frame
	void Update () {
		// The timer stops once isgameover is set, so checktime schedules gameover a single time.
		if (!isgameover && GameValues.levelno == 1) {
			checktime ();
		}
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Application.CaptureScreenshot("D:\\ScreenShot\\"+ System.DateTime.Now.Ticks+".png");
        }
		if (GameValues.levelno == 1) {
			// Stars are re-evaluated every frame, so the stars field read by the result screens
			// matches the time left when they open.
			GamePlaycalculatestars ();
		}
	}

	void checktime(){
		// Example: totaltime 90 with 34.6 s since load leaves 55.4; the int cast binds before %
		// and /, giving 0 minutes and 55 seconds. Once time runs out, both values are at or below
		// zero.
		remainingtime=totaltime - Time.timeSinceLevelLoad;
		second=(int)remainingtime%60;
		minut=(int)remainingtime/60;
		minuttext.text=string.Format("{0:00}", minut);
		secondtext.text=string.Format("{0:00}", second);
		if (second <= 0 &&minut<=0) {
			isgameover=true;
			Invoke ("gameover",2f);
		}
	}
	public void updatescore(){
		
		// duckscount counts every kill in both modes, while duckskilledcount counts kills within
		// the current endless level only.
		duckscount++;
		duckskilledtext.text=duckscount.ToString();
		if (GameValues.levelno == 1) {
			
			coins += 5;
			coinstext.text = coins.ToString ();
			// Reaching exactly GameValues.totalducks ends the wave. Wave 20 opens the
			// game-complete panel and any other wave opens the wave-complete panel, each after 2
			// seconds.
			if (duckscount == GameValues.totalducks) {
				if (GameValues.wavenum == 20) {
					isgameover = true;
					Invoke ("gamecomplete", 2f);
				} else {
					isgameover = true;
					Invoke ("wavecomplete", 2f);
				}
			}
		} else {
			
			// At multiplier 3, each kill adds 30.
			score += levelXcount*10;
			scoretext.text = score.ToString ();

			// Marks the next duck icon dead; the index runs from 0 to 9 before it resets, so
			// duckimages needs at least 10 entries.
			duckimages [duckskilledcount].sprite=duckdeadsprite;
			duckskilledcount++;
			// On the tenth kill the multiplier rises, the remaining ducks are destroyed and
			// disablelevelUp restarts the level 3 seconds later; isgameover stays set until
			// setallduckimages clears it.
			if (duckskilledcount == 10) {
				isgameover = true;
				levelXcount++;
				leveluptext.gameObject.SetActive (true);
				levelXtext.text = levelXcount + "x";
				levelXtext.GetComponent<Animator> ().enabled = true;

				destroyallducks ();
				Invoke ("disablelevelUp", 3f);
				SoundManager.instance.playlevelupsound ();
			} else {
				// Every second kill in a level schedules a new batch through level2ducks, which
				// resets this counter.
				duckspawncount++;
				if (duckspawncount == 2) {
					Invoke ("level2ducks", 2f);
				}
			}
		}
	}

	public void gameover(){

		SoundManager.instance.playlevelfailsound ();
		// Both continue options start hidden; showgameoverbuttons reveals one of them after 1.5 s.
		gameoverbuttons [0].SetActive (false);
		gameoverbuttons [1].SetActive(false);
		Invoke ("showgameoverbuttons", 1.5f);
		if (GameValues.levelno == 1) {
			
			gameoverhittext.text = duckscount.ToString ();
			// Level 1 rebuilds the totals from kills: 12 kills give a score of 120 and 5 coins
			// each, 60.
			int scores = duckscount * 10;
			gameoverscoretext.text = scores.ToString ();
			int coins = duckscount * 5;
			gameovercoinstext.text = coins.ToString ();
			gameoverpanel.SetActive (true);
			pointscalculation (coins, scores);
            

		} else {
			
			gameoverleveltext.text=levelXcount.ToString();
			gameoverhittext.text = duckscount.ToString ();
			gameoverbirdshittext.text = birdscount.ToString ();
			gameoverscoretext.text = score.ToString ();
			int coins = duckscount * 5;
			gameovercoinstext.text = coins.ToString ();
			gameoverpanel.SetActive (true);
			pointscalculation (coins, score);
		}
	}

	public void gamecomplete(){

		SoundManager.instance.playlevelcompletesound ();
		gamecompletebuttons.SetActive (false);
        Invoke("showgamecompletebuttons", 1.5f);
		starspanel.SetActive (true);
		gamecompletehittext.text = duckscount.ToString ();
		// Example: 20 kills on wave 5 with 2 stars give 20*10*5*2 = 2000 score and 20*5*2 = 200
		// coins; stars comes from GamePlaycalculatestars.
		int scores = duckscount * 10*GameValues.wavenum*stars;
		gamecompletescoretext1.text = (duckscount*10).ToString();
		gamecompletescoretext2.text = GameValues.wavenum.ToString();
		gamecompletescoretext3.text = stars.ToString();
		gamecompletescoretext4.text = scores.ToString ();
		int coins = duckscount * 5*stars;
		gamecompletecoinstext1.text = (duckscount*5).ToString ();
		gamecompletecoinstext2.text = stars.ToString();
		gamecompletecoinstext3.text = coins.ToString ();
		gamecompletepanel.SetActive (true);
		pointscalculation (coins, scores);
	}

	public void wavecomplete(){

		SoundManager.instance.playlevelcompletesound ();
		wavecompletebuttons.SetActive (false);
        Invoke("showwavecompletebuttons", 1.5f);
		starspanel.SetActive (true);
		wavecompletehittext.text = duckscount.ToString ();
		int scores = duckscount * 10*GameValues.wavenum*stars;
		wavecompletescoretext1.text = (duckscount*10).ToString();
		wavecompletescoretext2.text = GameValues.wavenum.ToString();
        wavecompletescoretext3.text = stars.ToString();
		wavecompletescoretext4.text = scores.ToString ();
		int coins = duckscount * 5*stars;
		wavecompletecoinstext1.text = (duckscount*5).ToString ();
		wavecompletecoinstext2.text = stars.ToString();
        wavecompletecoinstext3.text = coins.ToString ();
		wavecompletepanel.SetActive (true);
		// The unlock index advances only when this wave is exactly one past the stored index, so
		// replaying earlier waves leaves it unchanged.
		if (PlayerPrefs.GetInt("UnlockedWaveIndex") +  1 == GameValues.wavenum) {
			PlayerPrefs.SetInt ("UnlockedWaveIndex", GameValues.wavenum);
		}

		pointscalculation (coins, scores);
	}

	void showgameoverbuttons(){

		// Index 1 is shown when a rewarded video is ready and index 0 otherwise; time stops only
		// after a button appears.
		if (VideoAds.instance.IsLoaded ()) {
			gameoverbuttons [1].SetActive (true);
		} else {
			gameoverbuttons [0].SetActive (true);
		}
		Time.timeScale = 0;
	}

	void showgamecompletebuttons(){

		gamecompletebuttons.SetActive (true);
		calculatestars ();
	}

	void showwavecompletebuttons(){
		
		wavecompletebuttons.SetActive (true);
		calculatestars ();
	}

	void showad(){

		// Interstitials are skipped when the NoAds preference is non-zero.
		if (PlayerPrefs.GetInt ("NoAds") == 0) {
				AdsManager.instance.showInterstitial (0);
			}
	}

	/// <summary>
	/// Adds to running totals in PlayerPrefs: level 1 and endless scores go to separate keys, and
	/// coins go to one shared key. Negative arguments subtract.
	/// </summary>
	void pointscalculation(int coins,int scores){

		if (GameValues.levelno == 1) {
			PlayerPrefs.SetInt ("TotalScore", PlayerPrefs.GetInt ("TotalScore") + scores);
		} else {
			PlayerPrefs.SetInt ("InfinityScore", PlayerPrefs.GetInt ("InfinityScore") + scores);
		}
		PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") + coins);
	}

	void calculatestars(){

		// Example: GameValues.time 120 with 30 s left is 25%, which earns 2 stars. The per-wave
		// key uses wavenum-1 and is only ever raised, so a worse replay keeps the best result.
		float remainingpercent = (remainingtime*100)/GameValues.time;
		if (remainingpercent >=  40 ) {
			if (PlayerPrefs.GetInt (GameValues.wavenum-1 + "Stars") < 3) {
				PlayerPrefs.SetInt (GameValues.wavenum-1 + "Stars", 3);
			}
			star1.SetActive (true);
			star2.SetActive (true);
			star3.SetActive (true);
		} else if (remainingpercent >= 20 ) {
			if (PlayerPrefs.GetInt (GameValues.wavenum-1 + "Stars") < 2) {
				PlayerPrefs.SetInt (GameValues.wavenum-1 + "Stars", 2);
			}
			star1.SetActive (true);
			star2.SetActive (true);
		} else {
			if (PlayerPrefs.GetInt (GameValues.wavenum-1 + "Stars") < 1) {
				PlayerPrefs.SetInt (GameValues.wavenum-1 + "Stars", 1);
			}
			star1.SetActive (true);
		}  
	}
	void GamePlaycalculatestars(){

		// Uses the same thresholds as calculatestars but only toggles the in-play icons and sets
		// stars, without saving anything.
		float remainingpercent = (remainingtime*100)/GameValues.time;
		if (remainingpercent >=  40 ) {
			leftStar.SetActive (true);
			centerStar.SetActive (true);
			rightStar.SetActive (true);
			stars = 3;
		} else if (remainingpercent >= 20 ) {
			leftStar.SetActive (true);
			centerStar.SetActive (true);
			rightStar.SetActive (false);
			stars = 2;
		} else {
			leftStar.SetActive (true);
			centerStar.SetActive (false);
			rightStar.SetActive (false);
			stars = 1;
		}  
	}

	/// <summary>
	/// Resetting duckspawncount restarts the every-second-kill spawn cycle.
	/// </summary>
	void level2ducks(){
		birdmanager.createlevel2ducks ();
		duckspawncount = 0;
	}

	void disablelevelUp(){
		leveluptext.gameObject.SetActive (false);
		setallduckimages ();
	}

	/// <summary>
	/// Ends the level-up pause: every icon goes back to alive, kills restart at 0, and the static
	/// speed grows by 0.25, which carries over scene reloads until restartpressed resets it.
	/// </summary>
	void setallduckimages(){
		duckskilledcount = 0;
		for (int i = 0; i < duckimages.Length; i++) {
			duckimages [i].sprite = duckalivesprite;
		}
		isgameover = false;
		levelXtext.GetComponent<Animator> ().enabled = false;
		GameValues.speed += 0.25f;
		level2ducks ();
	}

	void destroyallducks(){
		ducks  = GameObject.FindGameObjectsWithTag ("Duck2");

		for (int i = 0; i < ducks.Length; i++) {
			Destroy (ducks [i]);
		}
	}

	public void reducelife(int life){
		lifeanim.SetActive (true);
		Invoke ("hidelife", 1.2f);
		lifecount-=life;
		lifetext.text = lifecount.ToString ();
		// Only an exact zero ends the game, after 1 second.
		if (lifecount == 0) {
			isgameover = true;
			Invoke ("gameover", 1f);
		}
		// Random.Range with ints excludes 5, so on the last life each hit has a 1 in 4 chance of
		// spawning an ostrich.
		if (lifecount == 1 && Random.Range (1, 5) == 2) {
			birdmanager.createostrich ();
		}
	}

	public void reducebullets(int bullet){
		bullettext.text = (GameValues.reloadcapacity - bullet).ToString ();
	}
	void hidelife(){
		lifeanim.SetActive (false);
	}

	#region button pressed
	public void nextwavepressed(){
		showad ();
		GameObject.Find ("BirdsManager").GetComponent<BirdsManager> ().nextwave ();
		// timeScale is global and survives scene loads, so it is reset before reloading.
		Time.timeScale = 1;
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex);
	}
	public void pausepressed(){
		Time.timeScale = 0;
		gamepausepanel.SetActive (true);
	}
	public void resumepressed(){
		Time.timeScale = 1;
		gamepausepanel.SetActive (false);
	}
	public void restartpressed(){
		showad ();
		Time.timeScale = 1;
		if (GameValues.levelno == 2) {
			// Undoes the increases that setallduckimages made to the static GameValues.speed.
			GameValues.speed=4f;
		}
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex);
	}
	public void homepressed(){
		showad ();
		Time.timeScale = 1;
		// Build index 1 is the same scene that Loading opens.
		SceneManager.LoadScene (1);
	}

	public void Rewardedcontinue(){

		if (GameValues.levelno == 1) {
			// Extends totaltime by the time used so far: with GameValues.time 60 and the timer at
			// 0, elapsed is 60, so remainingtime returns to about 60.
			float elapsed = GameValues.time - remainingtime;
			totaltime = totaltime + elapsed;
			isgameover = false;
			Time.timeScale = 1;
			gameoverpanel.SetActive (false);
			starspanel.SetActive (false);
			// Subtracts kill-based amounts from the saved totals, since the round credits them
			// again when it next ends.
			pointscalculation (-duckscount * GameValues.coinmultiple, -duckscount*GameValues.scoremultiple);
		} else {
            isgameover = false;
			Time.timeScale = 1;
			lifecount = 3;
			lifetext.text=lifecount.ToString();
			gameoverpanel.SetActive (false);
			pointscalculation (-duckscount * GameValues.coinmultiple, -score);
		}
	}

	public void CallRewardedAds(){
		VideoAds.instance.showad ();
	}


	public void continuepressed(){
		int coins = duckscount * GameValues.coinmultiple;
		// The check leaves out this round's kill coins at coinmultiple each; at least 50 must
		// remain, and 50 is then charged.
		if (PlayerPrefs.GetInt ("TotalCoins") - coins >= 50) {
			showad ();
			if (GameValues.levelno == 1) {
				PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") - 50);
				float elapsed = GameValues.time - remainingtime;
				totaltime = totaltime + elapsed;
				isgameover = false;
				Time.timeScale = 1;
				gameoverpanel.SetActive (false);
				starspanel.SetActive (false);

				pointscalculation (-duckscount * GameValues.coinmultiple, -duckscount*GameValues.scoremultiple);
			} else {
				PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") - 50);
				isgameover = false;
				Time.timeScale = 1;
				lifecount = 3;
                lifetext.text = lifecount.ToString();
				gameoverpanel.SetActive (false);
				pointscalculation (-duckscount * GameValues.coinmultiple, -score);
			}
			AdsManager.instance.loadInterstitial (0);
		} else {
			// Too few coins swaps the game-over panel for the notice; okpressed swaps them back.
			lesscoinpanel.SetActive (true);
			gameoverpanel.SetActive (false);
		}
	}

	public void okpressed(){
		lesscoinpanel.SetActive (false);
		gameoverpanel.SetActive (true);
	}
	#endregion
}

/*
 * Posts the saved TotalScore and InfinityScore to two Play Games leaderboards and then shows them.
 * show_leaderboard records that the player asked to see them, so the view opens after
 * authentication or a submit callback rather than right away. Submitted values are remembered in
 * PlayerPrefs, and a score is only resent once it has grown.
 */
using System.Collections.Generic;
using UnityEngine;
using Prime31;
public class Leaderboard : MonoBehaviour {
	public string leaderboard_id_classic;
	public string leaderboard_id_infinity;
	public static Leaderboard instance;
	bool show_leaderboard;
	// Use this for initialization
	void Start () {
		instance=this;
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;
		GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
		GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;
		PlayGameServices.authenticate();
		show_leaderboard = false;
		// Seeding both keys with 0 means any positive score counts as new.
		if (!PlayerPrefs.HasKey ("last_leader_score")) {
			PlayerPrefs.SetInt ("last_leader_score",0);
		}
		if (!PlayerPrefs.HasKey ("last_leader_score2")) {
			PlayerPrefs.SetInt ("last_leader_score2",0);
		}
		DontDestroyOnLoad (gameObject);
	}

	public void openLeaderboard(){
		if (PlayGameServices.isSignedIn ()) {
			submit_score ();
		} else {
			show_leaderboard = true;
			PlayGameServices.authenticate ();
		}
	}

	void submit_score(){
		show_leaderboard = true;
		// When the infinity score has not grown, the leaderboards open at once; otherwise opening
		// waits for the submit callback.
		if (PlayerPrefs.GetInt ("TotalScore") > PlayerPrefs.GetInt ("last_leader_score")) {
			PlayGameServices.submitScore (leaderboard_id_classic, PlayerPrefs.GetInt ("TotalScore"), string.Empty);
		}
        if (PlayerPrefs.GetInt("InfinityScore") > PlayerPrefs.GetInt("last_leader_score2"))
        {
            PlayGameServices.submitScore(leaderboard_id_infinity, PlayerPrefs.GetInt("InfinityScore"), string.Empty);
        }
        else { PlayGameServices.showLeaderboards();
            show_leaderboard = false;
        }
		
    }
    private void authenticationSucceededEvent( string param )
	{
		if (show_leaderboard) {
			show_leaderboard = false;
			submit_score ();
		}
	}


	private void authenticationFailedEvent( string error )
	{
		show_leaderboard = false;
	}

	private void submitScoreSucceededEvent( string leaderboardId, Dictionary<string,object> scoreReport )
	{
		// Records the value just sent for whichever board reported success, so the same score is
		// not submitted again.
		if (leaderboardId == leaderboard_id_classic) {
			PlayerPrefs.SetInt ("last_leader_score", PlayerPrefs.GetInt("TotalScore"));
		}
			if (leaderboardId == leaderboard_id_infinity) {
				PlayerPrefs.SetInt("last_leader_score2", PlayerPrefs.GetInt("InfinityScore"));
			}
		
		if (show_leaderboard) {

            PlayGameServices.showLeaderboards();
            show_leaderboard = false;

        }
	}

	private void submitScoreFailedEvent( string leaderboardId, string error )
	{
		Debug.Log( "report Score Failed Event: " + error );
		if (show_leaderboard) {
			PlayGameServices.showLeaderboards();
			show_leaderboard = false;
		}
	}
}

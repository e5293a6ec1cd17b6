/*
 * Spawns ducks and enemy birds on timers and moves the game between waves. Start picks the
 * schedule from the level number. Level 1 spawns ducks every 3 seconds and enemies every 20. Other
 * levels place two duck2 birds at once and spawn enemies every 50 seconds. Spawn points come from
 * BoundryPosition, just past the left or right edge at a random height. nextwave rebuilds the
 * difficulty values in GameValues and restarts the timers.
 */
using UnityEngine;

public class BirdsManager : MonoBehaviour {

	public GameObject	duck;
	public GameObject 	vulture;
	public GameObject 	owl;
	public GameObject 	duck2;
	public GameObject 	ostrich;

	private int			count;
	/// <summary>
	/// Static, so every BirdsManager shares it; it caps the ducks on screen against
	/// GameValues.spawnlimit.
	/// </summary>
	public static int 	ducksalive;
	private int			enemyalive;
	private	int			enemyspawnlimit;


	void Start(){

		if (GameValues.levelno == 1) {
			ducksalive = 0;
			InvokeRepeating ("createduck", 2f, 3f);
			InvokeRepeating ("createenemy", 20f, 20f);
			checkenemieslimit();
		
		} else {
			InvokeRepeating ("createenemy", 40f, 50f);
			createlevel2ducks ();
			checkenemieslimit();
		}
	

	}

	private void createduck() {
		if (count < GameValues.totalducks) {
			if (ducksalive < GameValues.spawnlimit) {
				// Integer Random.Range excludes its maximum, so this is an even choice between the
				// left and right edge.
				if (Random.Range (1, 3) == 1) {
					Instantiate (duck, new Vector3 (BoundryPosition.instance.minX, 
						Random.Range (BoundryPosition.instance.minY, BoundryPosition.instance.maxY), 0f), Quaternion.identity);
				} else {
					Instantiate (duck, new Vector3 (BoundryPosition.instance.maxX, 
						Random.Range (BoundryPosition.instance.minY, BoundryPosition.instance.maxY), 0f), Quaternion.identity);
				}
					count++;
					ducksalive++;
			}
		} else {
			// Once count reaches totalducks, all of the wave's ducks have spawned and the timer
			// stops until nextwave restarts it.
			CancelInvoke("createduck");
		}

	}

	private void createenemy() {
		if (enemyalive < enemyspawnlimit) {


			if (Random.Range (1, 3) == 1) {
				Instantiate (Random.Range (1, 3) == 1 ? vulture : owl, new Vector3 (BoundryPosition.instance.minX, 
					Random.Range (BoundryPosition.instance.minY, BoundryPosition.instance.maxY), 0f), Quaternion.identity);
			} else {
				Instantiate (Random.Range (1, 3) == 1 ? vulture : owl, new Vector3 (BoundryPosition.instance.maxX, 
					Random.Range (BoundryPosition.instance.minY, BoundryPosition.instance.maxY), 0f), Quaternion.identity);
			}
				enemyalive++;
			
		} else {
			CancelInvoke("createenemy");
		}

	}

	public void nextwave(){
		// killenemies calls CancelInvoke on every timer, so it must run before createduck is
		// scheduled again below.
		killenemies ();
		ducksalive = 0;
		count = 0;
		GameValues.wavenum++;
		// Example: moving to wave 4 gives 8 ducks, a time of 48 and a speed of 5.1; speed reaches
		// its 7.5 cap at wave 100.
		GameValues.totalducks = 2 * GameValues.wavenum;
		GameValues.time = 6 * GameValues.totalducks;
		GameValues.speed = 5f + 0.025f*GameValues.wavenum;
		if (GameValues.speed >= 7.5f) {
			GameValues.speed = 7.5f;
		}
		GameGUI.instance.totalducktext.text = GameValues.totalducks.ToString();
		GameGUI.instance.duckscount = 0;
		GameGUI.instance.duckskilledtext.text = GameGUI.instance.duckscount.ToString();
		InvokeRepeating ("createduck", 2f, 5f);
	}

	/// <summary>
	/// Runs only from Start, so the cap stays fixed for the rest of the scene; for example, wave 10
	/// gives 4 and wave 16 gives 8.
	/// </summary>
	private void checkenemieslimit(){
		
		if (GameValues.wavenum > 15) {
			enemyspawnlimit = 8;
		} else if (GameValues.wavenum > 15) {
			enemyspawnlimit = 6;
		} else if (GameValues.wavenum > 5) {
			enemyspawnlimit = 4;
		} else {
			enemyspawnlimit = 3;
		}
	}

	private void killenemies(){
		CancelInvoke ();
		if (enemyalive > 0) {
			enemyalive = 0;
			GameObject[] objects = GameObject.FindGameObjectsWithTag ("Enemy");
			for (int i = 0; i < objects.Length; i++) {
				objects [i].SetActive (false);
			}
		}
		// Enemy spawning resumes after 20 seconds, counting up from zero.
		InvokeRepeating ("createenemy", 20f, 20f);


	}

	public void createlevel2ducks(){
		Instantiate (duck2, new Vector3 (BoundryPosition.instance.minX, 
			Random.Range (BoundryPosition.instance.minY, BoundryPosition.instance.maxY), 0f), Quaternion.identity);
	
		createduck2 ();
	}

	private void createduck2(){
		Instantiate (duck2, new Vector3 (BoundryPosition.instance.minX, 
			Random.Range (BoundryPosition.instance.minY, BoundryPosition.instance.maxY), 0f), Quaternion.identity);
	}

	public void createostrich(){
		Instantiate (ostrich, new Vector3 (BoundryPosition.instance.minX, 
			Random.Range (BoundryPosition.instance.minY, BoundryPosition.instance.maxY), 0f), Quaternion.identity);
	}

}

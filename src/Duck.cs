/*
 * Flies one bird along waypoints across the view, takes a life if the bird escapes, and plays a
 * fall after it is shot. Start picks a speed and one of three path builders, each of which places
 * the bird and fills randompoints. Update steers toward point and moves index through that array.
 * die switches Update to the death branch, where the bird first drifts upward and then, after half
 * a second, drops while rocking. Every second escape, counted in GameGUI.instance.duckspawncount,
 * replaces the bird with a fresh pair.
 */
using UnityEngine;

public class Duck : MonoBehaviour {

	private bool 	isalive = true;
	private float 	speed;
	private Vector3	point;
	private bool	isreached = true;
	private SpriteRenderer rend;
	private bool	issimple;
	private Vector3[]	randompoints;
	private int index;
	/// <summary>
	/// Makes the death setup in Update run on a single frame.
	/// </summary>
	private bool dieonce;
	private bool waitforEffect;

	public GameObject pS;


	public static int	reachcount = 0;

	// Use this for initialization
	void Start () {

		// The inspector value of pS is replaced here by the PS prefab loaded from Resources.
		pS= Resources.Load ("PS") as GameObject;


		rend = GetComponent<SpriteRenderer> ();
		

		// path is 1-7. 2 gives a straight path and 3 a diagonal one; every other value gives a
		// random path (5 in 7).
		int path = Random.Range (1, 8);

		if (GameValues.levelno == 1) {
			speed = GameValues.speed;
		} else {
			speed = 4;
		}

		waitforEffect = false;

		if (path == 1) {
			randompath ();
		}else if( path == 2){
			straight ();
		}else if( path == 3){
			diagnol ();
		}else {
			randompath ();
		}

	}
	private void randompath(){
		float x0;
		float y0 = 0f;
		float x1;
		float y1 = 0f;
		float difference = 0f;



		x0 = Random.Range (0.1f, 0.9f);
		y0 = Random.Range(0.2f, 0.8f);

		// Holds 3 to 6 waypoints. The last one lies off-screen on the far side so the bird exits,
		// at a height from 0.3 below to 0.2 above the view.
		randompoints = new Vector3[Random.Range (3, 7)];

		int side = Random.Range (1, 4);
		if (side == 1)
		{
			transform.position = BoundryPosition.instance.desiredposition(1.3f, Random.Range (0.1f, 0.9f));
			randompoints [randompoints.Length-1] = BoundryPosition.instance.desiredposition (-0.3f,  Random.Range (-0.3f, 1.2f));
		}else if( side == 2){
			transform.position =  BoundryPosition.instance.desiredposition(-0.3f, Random.Range (0.1f, 0.9f));
			randompoints [randompoints.Length-1] = BoundryPosition.instance.desiredposition (1.3f,  Random.Range (-0.3f, 1.2f));
		}else {
			// Side 3 starts the bird inside the lower middle of the view and sends it off to the
			// right.
			transform.position =  BoundryPosition.instance.desiredposition(Random.Range (0.25f, 0.75f), 0.3f);
			randompoints [randompoints.Length-1] = BoundryPosition.instance.desiredposition (1.3f,  Random.Range (-0.3f, 1.2f));

		}

		randompoints[0] = BoundryPosition.instance.desiredposition(x0,y0);
		for(int index = 1; index < randompoints.Length - 1; index++)
		{
			y1 = Random.Range(0.4f, 0.9f);
			x1 = Random.Range(0.1f, 0.9f);

			// Each middle waypoint moves at least 0.4 of the view from the previous one. The new x
			// is taken from y1 when the two differ by at least 0.4. Otherwise the old x shifts 0.4
			// toward y1 and is set back to 0.9 or 0.1 if it leaves 0 to 1. Example: x0 0.8 and y1
			// 0.85 differ by 0.05, so x0 becomes 1.2 and is set to 0.9.
			difference = y1 - x0;
			if(Mathf.Abs(difference) < 0.4f)
			{
				x0 += 0.4f * Mathf.Sign(difference);
				if(x0 > 1f)
				{
					x0 = 0.9f;
				} 
				else if(x0 < 0f)
				{
					x0 = 0.1f;
				}
			}
			else
			{
				x0 = y1;
			}

			difference = x1 - y0;
			if(Mathf.Abs(difference) < 0.4f)
			{
				y0 += 0.4f * Mathf.Sign(difference);
				if(y0 > 1f)
				{
					y0 = 0.9f;
				}
				else if(y0 < 0f)
				{
					y0 = 0.1f;
				}
			}
			else
			{
				y0 = x1;
			}

			randompoints[index] = BoundryPosition.instance.desiredposition(x0,y0);
		}
		point = randompoints [0];
	}

	private void straight(){
		int side = Random.Range (1, 3);

		// A one-element array makes Update treat point as the final waypoint, so reaching it
		// counts as an escape.
		randompoints = new Vector3[1];

		if (side == 1){
			
			transform.position = BoundryPosition.instance.desiredposition(1.3f, Random.Range (0.1f, 0.9f));
			point = BoundryPosition.instance.desiredposition (-0.3f, Random.Range (0.3f, 0.9f));
		}else if( side == 2){
			transform.position =  BoundryPosition.instance.desiredposition(-0.3f, Random.Range (0.1f, 0.9f));
			point = BoundryPosition.instance.desiredposition (1.3f, Random.Range (0.3f, 0.9f));
		}else {
			index = 3;

		}

	}

	private void diagnol(){

		randompoints = new Vector3[Random.Range (2, 7)];
		int side = Random.Range (1, 3);
		if (side == 1){

			transform.position = 
				BoundryPosition.instance.desiredposition(1.3f, Random.Range (0.1f, 0.9f));
			randompoints [randompoints.Length-1] = 
				BoundryPosition.instance.desiredposition (-0.3f,  Random.Range (-0.3f, 1.2f));
		}else if( side == 2){
			transform.position =  
				BoundryPosition.instance.desiredposition(-0.3f, Random.Range (0.1f, 0.9f));
			randompoints [randompoints.Length-1] = 
				BoundryPosition.instance.desiredposition (1.3f,  Random.Range (-0.3f, 1.2f));
		}

		float x;
		// The waypoints before the last lie on the viewport diagonal, with equal x and y.
		for(int i=0;i<randompoints.Length-1;i++){
			x = Random.Range(0.1f, 0.9f);
			randompoints [i] = BoundryPosition.instance.desiredposition (x, x);
		}

		point = randompoints [0];

	}

	// Update is called once per frame
	void Update () {
		if (isalive) {


			// Moving right flips the sprite and aims its right axis along the motion. Moving left
			// aims that axis the other way, so the unflipped sprite still faces forward.
			if (point.x - transform.position.x > 0) {
				rend.flipX = true;
				transform.right = point - transform.position;
			} else {
				transform.right = transform.position - point;
				rend.flipX = false;
			}
			transform.position = Vector3.MoveTowards (transform.position, point, speed * Time.deltaTime);


			// A waypoint counts as reached within 1 world unit, before the bird actually arrives
			// at it.
			if (Vector3.Distance (transform.position, point) < 1f) {


				if (index < randompoints.Length - 1) {
					index++;
					point = randompoints [index];
				} else if (isreached) {
					isreached = false;
					GameGUI.instance.duckspawncount++;
					// Every second escape takes a life and, 2 seconds later, replaces this bird
					// with a new pair through createduck; any other escape takes a life and
					// removes the bird at once.
					if(GameGUI.instance.duckspawncount == 2){
						GameGUI.instance.reducelife (1);
						Invoke("createduck",2f);
					}
					else{
						GameGUI.instance.reducelife (1);

						disbaleobject ();
					}
				}
			}
		} else {
			if (!dieonce) {
				GetComponent<Animator> ().SetTrigger ("death");
				GetComponent<Animator> ().enabled = false;
				dieonce = true;



					hitPosition = transform.position;
					Invoke ("StartEffect", 0.5f);


			}
			if (!gameObject.GetComponent<SpriteRenderer> ().flipX) {



					if (waitforEffect) {


						// Falls at 5 units per second. Vector3.Lerp clamps t to 1, so each Lerp
						// here sets z 2 degrees further per frame.
						transform.position += Vector3.up * -5 * Time.deltaTime;

						float x = transform.eulerAngles.z - 360;
						
						// Rocks z between about -45 and -65 degrees, stored as 315 and 295; repeat
						// marks the swing toward -65.
						if (x < -45 && !repeat) {
							transform.eulerAngles = Vector3.Lerp (transform.eulerAngles, new Vector3 (transform.eulerAngles.x,
								transform.eulerAngles.y, transform.eulerAngles.z + 2), 1.5f);
						} else {

							repeat = true;
						
							transform.eulerAngles = Vector3.Lerp (transform.eulerAngles, new Vector3 (transform.eulerAngles.x,
								transform.eulerAngles.y, transform.eulerAngles.z - 2), 1.5f);

							
							if (x < -65 && repeat) {
								repeat = false;
							}

						}



					} else {

						// Before the fall, the dead bird rises at 2 units per second, shrinks to
						// 0.2 scale and turns.
						transform.position += Vector3.up * 2 * Time.deltaTime;
						transform.localScale = new Vector3 (0.2f, 0.2f, 0.2f);
						transform.eulerAngles = Vector3.Lerp (transform.eulerAngles, new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z - 2), 1.5f);

					}
					
				} else {

					

					if (waitforEffect) {
						


						transform.position += Vector3.up * -5 * Time.deltaTime;

						float x = transform.eulerAngles.z;



						// Mirrors the unflipped case, rocking z between about 45 and 65 degrees.
						if (x > 45 && !repeat) {
							transform.eulerAngles = Vector3.Lerp (transform.eulerAngles, new Vector3 (transform.eulerAngles.x,
								transform.eulerAngles.y, transform.eulerAngles.z - 2), 1.5f);
						} else {

							repeat = true;

							transform.eulerAngles = Vector3.Lerp (transform.eulerAngles, new Vector3 (transform.eulerAngles.x,
								transform.eulerAngles.y, transform.eulerAngles.z + 2), 1.5f);


							if (x > 65 && repeat) {
								repeat = false;
							}

						}
					} else {
						

						transform.position += Vector3.up * 2 * Time.deltaTime;
						transform.localScale = new Vector3 (0.2f, 0.2f, 0.2f);
						transform.eulerAngles = Vector3.Lerp (transform.eulerAngles, new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + 2), 1.5f);

					}
				}
			
		}
	}

	private void StartEffect(){
		waitforEffect = true;

	}


	Vector3 hitPosition;
	bool repeat = false;

	/// <summary>
	/// Turning off the collider stops further hits; the object is destroyed 3 seconds later, after
	/// the fall has started.
	/// </summary>
	public void die(){
		Instantiate (pS, transform.position, Quaternion.identity);
		
		hitPosition = transform.position;

		isalive = false;
		GetComponent<CircleCollider2D> ().enabled = false;
		GetComponent<Animator> ().speed = 0.2f;
		Invoke ("disbaleobject", 3f);
	
	}

	private void disbaleobject(){
		Destroy (gameObject);
	}

	/// <summary>
	/// Invoked from Update on a second escape: spawns two duck2 birds, resets the shared escape
	/// counter and removes this bird.
	/// </summary>
	private void createduck(){
		GameObject.Find ("BirdsManager").GetComponent<BirdsManager> ().createlevel2ducks ();
		GameGUI.instance.duckspawncount = 0;
		disbaleobject ();
	}

}

using UnityEngine;

public class Movement : MonoBehaviour {

	private bool 	isalive = true;
	private float	targetX;
	private SpriteRenderer rend;

	// Use this for initialization
	void Start () {
		rend = GetComponent<SpriteRenderer> ();
		// BirdsManager spawns the bird at one spawn edge; it flies toward the other one.
		targetX = transform.position.x <= BoundryPosition.instance.minX ? BoundryPosition.instance.maxX : BoundryPosition.instance.minX;
	}

	// Update is called once per frame
	void Update () {
		if (isalive) {
			// Faces its heading as Duck does: heading right sets flipX.
			rend.flipX = targetX > transform.position.x;
			transform.position = Vector3.MoveTowards (transform.position, new Vector3 (targetX, transform.position.y, 0f), GameValues.speed * Time.deltaTime);
			// Birds leave only by being shot, so at the edge the bird turns back.
			if (transform.position.x == targetX) {
				targetX = targetX == BoundryPosition.instance.maxX ? BoundryPosition.instance.minX : BoundryPosition.instance.maxX;
			}
		} else {
			transform.position += Vector3.up * -5 * Time.deltaTime;
		}
	}

	public void die(){
		isalive = false;
		GetComponent<Animator> ().SetTrigger ("death");
		GetComponent<Collider2D> ().enabled = false;
		// A shot duck frees its place for the next spawn.
		if (CompareTag ("Duck")) {
			BirdsManager.ducksalive--;
		}
		Invoke ("disbaleobject", 3f);
	}

	private void disbaleobject(){
		Destroy (gameObject);
	}
}

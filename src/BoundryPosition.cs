/*
 * Turns viewport positions into world points 10 units in front of the main camera. It also
 * publishes a spawn rectangle that reaches 30% past each side of the view and spans 0.2 to 0.75 of
 * its height. The bounds stay zero until Start runs.
 */
using UnityEngine;

public class BoundryPosition : MonoBehaviour {

	 
	[HideInInspector]
	public float	minX;
	[HideInInspector]
	public float	maxX;

	[HideInInspector]
	public float minY;
	[HideInInspector]
	public float maxY;



	public static BoundryPosition instance;
	private Camera camera;

	void Awake(){
		camera = Camera.main ;
		instance = this;
	}

	// Use this for initialization
	void Start () {
		initializeposition ();
	}

	void initializeposition(){

		Vector3 minboundry = camera.ViewportToWorldPoint (new Vector3(-0.3f, 0.2f, 10f));
		Vector3 maxBoundry = camera.ViewportToWorldPoint (new Vector3(1.3f, 0.75f, 10f));

		minX = minboundry.x;
		maxX = maxBoundry.x;
		minY = minboundry.y;
		maxY = maxBoundry.y;
	}

	public Vector3 desiredposition(float x, float y){
	
		return camera.ViewportToWorldPoint (new Vector3 (x, y, 10f));
	}


}

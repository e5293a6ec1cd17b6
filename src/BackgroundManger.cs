/*
 * Picks the background sprite from the wave number, one image per five waves, and keeps the last
 * image after that.
 */
using UnityEngine;
using UnityEngine.UI;


public class BackgroundManger : MonoBehaviour {

	public Sprite[] images;


	void Start(){
		int val = GameValues.wavenum/5;
		if ( val >= (images.Length)) {
			GetComponent<Image> ().sprite = images [(images.Length-1)];
		} else {
			GetComponent<Image> ().sprite = images [val];

		}
	}

}

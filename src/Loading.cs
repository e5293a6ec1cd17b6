/*
 * Shows a splash for three seconds, then loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke ("loadnext", 3f);
	}

	void loadnext(){
		SceneManager.LoadScene (1);
	}
}

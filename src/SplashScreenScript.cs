using UnityEngine;

public class SplashScreenScript : MonoBehaviour {
	
	float startTime;
	
	// Use this for initialization
	void Start () {
		// Stores when the splash began so the delay is measured from this scene's start.
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// After more than 2 seconds, loads the scene at build index 1; this check repeats every
		// frame until the load happens.
		if (Time.time-startTime > 2)
		{
			
			Application.LoadLevel(1);
		}
	}
}

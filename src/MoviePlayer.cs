using UnityEngine;

public class MoviePlayer : MonoBehaviour {
	public MovieTexture vid;
	// Use this for initialization
	void Start () {
		// vid must be assigned in the inspector. It plays once on start.
		vid.Play();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
	static MusicPlayer instance = null;
	// Start is called before the first frame update
	void Awake()
    {
		// Only one player persists, so the music carries on across scene loads.
		if (instance != null)
		{
			Destroy(gameObject);
			Debug.Log("Duplicate Music Player destroyed.");
		}
		else
		{
			instance = this;
			GameObject.DontDestroyOnLoad(gameObject);
		}
    }
}

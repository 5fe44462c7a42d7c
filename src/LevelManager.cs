/*
 * Loads scenes by name or in build order, and quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
	public void LoadLevel(string lname)
	{
		Debug.Log("New Level load: " + lname);
		SceneManager.LoadScene(lname);
	}

	public void QuitRequest()
	{
		Debug.Log("Quit requested");
		Application.Quit();
	}

	public void LoadNextLevel()
	{
		// The next scene by build index, e.g. index 2 loads 3.
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
	}

}

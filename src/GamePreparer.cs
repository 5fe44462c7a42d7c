using UnityEngine;

public class GamePreparer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Binds the persistent controller to this scene's score text and castle.
        GameControllerScript.gameController.Prepare();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

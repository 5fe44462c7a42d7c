using UnityEngine;

public class DestroyedShip : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The wreck is removed once it sinks a unit below the play area.
        if (transform.position.y < GameControllerScript.gameController.gameBoundary.yMin - 1) {
            Destroy(gameObject);
        }
    }
}

/*
 * Steers the camera toward the player by pushing its Rigidbody2D with a force proportional to the
 * gap. The target is clamped first, so the view stays inside the game controller's boundary.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    GameControllerScript gameController;
    GameObject player;
    float camSize;
    public float hardness;


    // Start is called before the first frame update
    void Start()
    {
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
        player = GameObject.FindGameObjectWithTag("Player");
        camSize = gameObject.GetComponent<Camera>().orthographicSize;
    }

    // Update is called once per frame
    void Update()
    {
        // Half the view width is orthographicSize times 16/9 and half the height is
        // orthographicSize. For example, size 5 with xMin -20 keeps x at or above about -11.1.
        var xPos = Mathf.Clamp(player.transform.position.x, gameController.gameBoundary.xMin + camSize * 16.0f / 9.0f, gameController.gameBoundary.xMax - camSize * 16.0f / 9.0f);
        var yPos = Mathf.Clamp(player.transform.position.y, gameController.gameBoundary.yMin + camSize, gameController.gameBoundary.yMax - camSize);
        Vector2 desired = new Vector2(xPos, yPos);

        gameObject.GetComponent<Rigidbody2D>().AddForce((desired - new Vector2(transform.position.x, transform.position.y)) * hardness);

    }
}

using UnityEngine;

public class BackgroundMover : MonoBehaviour
{
    public float depth;
    GameObject mainCamera;
    float zPos;

    // Start is called before the first frame update
    void Start()
    {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        zPos = gameObject.transform.position.z;
    }

    // Update is called once per frame
    void Update()
    {
        // Parallax: depth scales the camera position, so 0 keeps the layer at the origin and 1
        // moves it with the camera.
        Vector2 desired = (Vector2)mainCamera.transform.position * depth;

        transform.position = new Vector3(desired.x, desired.y, zPos);
    }
}

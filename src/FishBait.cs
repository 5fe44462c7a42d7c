using UnityEngine;

public class FishBait : MonoBehaviour
{

    public int fishCount;
    // Start is called before the first frame update

    public GameObject fish;

    void Awake()
    {

        for (int i = 0; i < fishCount; i++)
        {
            Vector3 spawnPos;
            // Fish spawn within half a unit of the bait, at z -3.
            spawnPos = new Vector3(transform.position.x + Random.Range(-0.5f, 0.5f), transform.position.y + Random.Range(-0.5f, 0.5f), -3.0f);
            Instantiate(fish, spawnPos, Quaternion.identity);
        }
        // The bait stands in for the cursor; GameOver shows it again.
        Cursor.visible = false;
    }


    // Update is called once per frame
    void Update()
    {
        Vector2 mousePosition = Input.mousePosition;

        // z 5 is the distance from the camera used for the screen-to-world conversion.
        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, 5));
    }
}

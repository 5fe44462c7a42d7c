using UnityEngine;

public class WaterDetector : MonoBehaviour
{   
    
    void OnTriggerEnter2D(Collider2D Hit)
    {
        // Colliders without a Rigidbody2D make no splash.
        if (Hit.GetComponent<Rigidbody2D>() != null)
        {
            // The splash happens at this detector's x, with the strength of the body's vertical
            // velocity.
            transform.parent.GetComponent<WaveScript>().Splash(transform.position.x, Hit.GetComponent<Rigidbody2D>().velocity.y);

        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

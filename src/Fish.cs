/*
 * Makes a fish chase the bait every frame. Its velocity is set straight from the offset, and it is
 * turned to face the bait. The fish is kept inside the boundary and at least 1.5 units below the
 * waves' top border. Touching a diver deals the fish's attack and plays a sound.
 */
using UnityEngine;

public class Fish : MonoBehaviour
{
    FishBait bait;
    public float maxSpeed;
    public float acceleration;
    public float attack;
    Rigidbody2D rb;
    SpriteRenderer sr;
    System.Random rand;

    public WaveScript waves;

    AudioSource[] audioSources;

    // Start is called before the first frame update
    void Awake()
    {
        bait = FindObjectOfType<FishBait>();
        rb = GetComponent<Rigidbody2D>();
        sr = GetComponent<SpriteRenderer>();
        waves = FindObjectOfType<WaveScript>();
        audioSources = gameObject.GetComponents<AudioSource>();
        rand = new System.Random();
    }

    // Update is called once per frame
    void Update()
    {
        var x = bait.transform.position.x - transform.position.x;
        var y = bait.transform.position.y - transform.position.y;

        var velocityX = acceleration * x;
        var velocityY = acceleration * y;

        float angle;

        var targetAngle = Mathf.Atan2(y, x);
        // An angle between -90 and 90 degrees means the bait is to the right. Otherwise 180 is
        // taken off, so bait straight to the left gives 180 - 180 = 0 and the fish stays level.
        if (targetAngle > -Mathf.PI / 2 && targetAngle < Mathf.PI / 2)
        {
            sr.flipX = true;
            angle = targetAngle * Mathf.Rad2Deg; // in degrees
        }
        else
        {
            sr.flipX = false;
            angle = targetAngle * Mathf.Rad2Deg - 180; // in degrees
        }

        // Each axis is capped on its own. For example, acceleration 2 and an offset of 5 give 10,
        // which maxSpeed 4 cuts to 4.
        var speedX = velocityX > 0 ? Mathf.Min(velocityX, maxSpeed) : Mathf.Max(velocityX, -maxSpeed);
        var speedY = velocityY > 0 ? Mathf.Min(velocityY, maxSpeed) : Mathf.Max(velocityY, -maxSpeed);

        var velocity = new Vector2(speedX, speedY);

        var deadZone = 0.1f;
        // Within 0.1 units on both axes the rotation is left as it is, so tiny offsets don't swing
        // the fish around.
        if (x > deadZone || x < -deadZone || y > deadZone || y < -deadZone)
        {
            transform.rotation = Quaternion.Euler(0f, 0f, angle);
        }

        rb.velocity = velocity;

        transform.position = new Vector3(Mathf.Clamp(transform.position.x, GameControllerScript.gameController.gameBoundary.xMin, GameControllerScript.gameController.gameBoundary.xMax), Mathf.Clamp(transform.position.y, GameControllerScript.gameController.gameBoundary.yMin, waves.topBorder - 1.5f), transform.position.z);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Diver")
        {
            col.gameObject.transform.GetComponent<Diver>().LoseHP(attack);
            int i = rand.Next(0, 2);
            // One of the first two AudioSources is picked, so at least two are needed. The pitch
            // runs from 0.6 to 1.32 in steps of 0.08.
            audioSources[i].pitch = 0.6f + rand.Next(0, 10) * 0.08f;
            audioSources[i].Play();
        }
        if (col.gameObject.tag == "Ship")
        {
            Die();
        }

    }

    void Die()
    {
        Debug.Log("FISH IS DYING!!");
    }

}

using UnityEngine;

public class ShipController : MonoBehaviour
{
    public float horSpeed;
    public float splashForce;
    public float splashInterval;

    public GameObject flotation;
    public Transform groundCheckStart;
    public Transform groundCheckEnd;

    public GameObject engine;
    public GameObject diver;
    public GameObject destroyedShip;
    public WaveScript waves;

    bool grounded, oldGrounded;

    float nextSplash;
    public bool logRotation;
    bool dead;

    void FixedUpdate()
    {
        // Maps the ship's x to the nearest wave sample index, assuming xPosition is evenly spaced,
        // and past either end to the end sample. For example, 11 samples from 0 to 20 and x 8 give
        // round(10 * 0.4) = 4.
        int ind = Mathf.RoundToInt(Mathf.Clamp((waves.xPosition.Length - 1) * ((transform.position.x - waves.xPosition[0]) / (waves.xPosition[waves.xPosition.Length - 1] - waves.xPosition[0])), 0, waves.xPosition.Length - 1));
        
        // A ship below the water surface at its own x counts as sunk.
        if (transform.position.y < waves.yPosition[ind]) {
            Die(); 
        }

        if (logRotation)
        {
            Debug.Log(transform.rotation.eulerAngles);
        }

        // kontrola obrátenej lode
        // A roll between 160 and 200 degrees counts as capsized.
        if (transform.rotation.eulerAngles.z > 160 && transform.rotation.eulerAngles.z < 200)
        {
            Die();
        }
        // -------------------------
        

        RaycastHit2D hit = Physics2D.Linecast(groundCheckStart.position, groundCheckEnd.position);

        
        if (hit)
        {
            // grounded means the check line touches a wave collider.
            if (hit.collider.gameObject.layer == LayerMask.NameToLayer("Waves"))
            {
                grounded = true;
            }
            else
            {
                grounded = false;
            }
        }
        else {
            grounded = false;
        }

        // kontrola nárazu do hladiny
        if (grounded && !oldGrounded)
        {
            
            
            Vector2 velo = gameObject.GetComponent<Rigidbody2D>().velocity;
            
            // Only the first step of contact while falling splashes, and at most once per
            // splashInterval.
            if (velo.y < 0 && Time.time >= nextSplash)
            {
                
                
                WaveScript waveScript = GameObject.FindGameObjectWithTag("WaterManager").GetComponent<WaveScript>();
                // The negative value pushes the water down where the hull lands.
                waveScript.Splash(hit.transform.position.x, -splashForce);

                nextSplash = Time.time + splashInterval;
            }
        }


        // Thrust acts along the flotation body's own x axis, so it turns with the hull.
        flotation.GetComponent<Rigidbody2D>().AddRelativeForce(new Vector2(horSpeed, 0));

        // Stored after the landing check, so the next step can spot a new landing.
        oldGrounded = grounded;

        bool running = false;
        // A zero-length linecast tests the engine point alone. The engine particles only play
        // while that point is in a wave.
        RaycastHit2D[] hits = Physics2D.LinecastAll(engine.transform.position, engine.transform.position);
        for (int i = 0; i < hits.Length; i++)
        {

            if (hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Waves"))
            {
                running = true;
            }
        }

        ParticleSystem splash = engine.GetComponentInChildren<ParticleSystem>();
        if (running)
        {
            splash.Play();
        }
        else
        {
            splash.Stop();
        }
    }


    void Die() {
        // The ship goes only at the end of the frame, so a second call before then does nothing.
        if (dead)
        {
            return;
        }
        dead = true;

        // A sunk ship scores 200 and drops 2 or 3 divers, since the int Random.Range excludes the
        // upper bound.
        GameControllerScript.gameController.score += 200;

        // trosku posunuta o (0, -1, -1)
        Instantiate(destroyedShip, new Vector3(transform.position.x, transform.position.y - 1.0f, transform.position.z - 1.0f), Quaternion.identity);


        int numDivers = Random.Range(2, 4);
        for (int i = 0; i < numDivers; i++) {
            Instantiate(diver, new Vector3(transform.position.x, transform.position.y - 2.0f, transform.position.z - 3.0f), Quaternion.identity);
        }


        Destroy(gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        
        nextSplash = Time.time;
        waves = FindObjectOfType<WaveScript>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("p"))
        {
            Die();
        }

    }
}

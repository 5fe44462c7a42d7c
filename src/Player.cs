/*
 * Moves the player with jittered physics input inside the boundary. On a jump press it sends a
 * splash along the line from splashStart to splashRange. Update records the press and FixedUpdate
 * uses it. Each wave collider on the line splashes at its x, and then splashInterval must pass
 * before the next splash.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public float speed;
    private Rigidbody2D rb;
    private Animator anim;
    public float boundaryMargin;
    public Transform splashRange;
    public Transform splashStart;

    public float splashSpeed;
    public float splashInterval;
    public float attackForce;
    public GameObject sparks;

    private float nextSplash;
    private bool jumpPressed;

    private WaveScript waveScript;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        waveScript = GameObject.FindGameObjectWithTag("WaterManager").GetComponent<WaveScript>();
        nextSplash = Time.time;
    }

    void FixedUpdate()
    {
    
        // Each axis is scaled by a new random factor from 3 to 4 on every step, so the same input
        // pushes by slightly different amounts.
        var horAxis = Input.GetAxis("Horizontal") * Random.Range(3f, 4f);
        var vertAxis = Input.GetAxis("Vertical") * Random.Range(3f, 4f);

        Vector2 movement = new Vector2(horAxis, vertAxis);
        rb.AddForce(movement * 10);
        // Force builds speed, but the velocity is capped at speed on every step.
        rb.velocity = Vector2.ClampMagnitude(rb.velocity, speed);

        transform.position = new Vector3(Mathf.Clamp(transform.position.x, GameControllerScript.gameController.gameBoundary.xMin + boundaryMargin, GameControllerScript.gameController.gameBoundary.xMax - boundaryMargin), Mathf.Clamp(transform.position.y, GameControllerScript.gameController.gameBoundary.yMin + boundaryMargin, GameControllerScript.gameController.gameBoundary.yMax - boundaryMargin ), transform.position.z);

        // elektrovlna lol
        if (jumpPressed && Time.time >= nextSplash)
        {
            anim.SetTrigger("Power");
            RaycastHit2D[] hits = Physics2D.LinecastAll(splashStart.position, splashRange.position);
            for (int i = 0; i < hits.Length; i++)
            {

                if (hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Waves"))
                {
                    GameObject spark = Instantiate(sparks, splashStart.position, sparks.transform.rotation);
                    Destroy(spark, 1.5f);

                    GameObject spark2 = Instantiate(sparks, splashRange.position, sparks.transform.rotation);
                    Destroy(spark2, 1.5f);

                    // The cooldown is checked only before the loop, so every wave collider on the
                    // line splashes for one press. A press that hits no wave still plays the
                    // animation but does not start the cooldown.
                    waveScript.Splash(hits[i].transform.position.x, splashSpeed);
                    nextSplash = Time.time + splashInterval;
                }
                if (hits[i].collider.gameObject.name == "Flotation")
                {
                }
            }
        }
        // Cleared on every step, so each press is used at most once, even during the cooldown.
        jumpPressed = false;
    }

    // A press is read each frame and kept for the next physics step, since a frame may run none
    // or several of them.
    void Update()
    {
        if (Input.GetButtonDown("Jump"))
        {
            jumpPressed = true;
        }
    }

}

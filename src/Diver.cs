/*
 * Lets a diver fall under gravity until it sinks a random depth below its start, then has it swim
 * left and take damage from fish until its HP runs out. Update checks both transitions every
 * frame. oldAlive makes the death step run only on the frame HP first drops to zero or below.
 */
using UnityEngine.UI;
using UnityEngine;

public class Diver : MonoBehaviour
{   
    public float minDepth;
    public float maxDepth;
    public float swimForce;


    float depth;
    float startDepth;
    Rigidbody2D rb;
    CapsuleCollider2D collider;
    Animator anim;


    public float HP;
    bool oldAlive;

    // Start is called before the first frame update
    void Start()
    {
        depth = Random.Range(minDepth, maxDepth);
        startDepth = transform.position.y;
        rb = GetComponent<Rigidbody2D>();
        collider = GetComponent<CapsuleCollider2D>();
        anim = gameObject.GetComponent<Animator>();

        rb.mass = Random.Range(0.5f, 1.5f);
        // The collider stays off while the diver falls, so nothing can hit it until it starts
        // swimming.
        collider.enabled = false;
        oldAlive = true;
    }

    void StartSwimming() {
        anim.SetBool("Swim", true);
        rb.gravityScale = 0;
        rb.velocity = Vector2.zero;
        // This single push is the only drive the diver gets in this class, since gravity is now
        // zero.
        rb.AddForce(new Vector2(-swimForce, 0));
        collider.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!anim.GetBool("Swim") && transform.position.y < startDepth - depth) {
            StartSwimming();
        }

        if (HP <= 0 && oldAlive) {
            Die();
        }


        if (HP > 0)
        {
            oldAlive = true;
        }
        else
        {
            oldAlive = false;
        }

    }

        void Die()
    {
        GameControllerScript.gameController.score += 25;
        ParticleSystem splash = GetComponent<ParticleSystem>();
        splash.Play();
        if (!anim.GetBool("Death"))
        {
            anim.SetBool("Death", true);
        }

        // The object stays for three seconds while the splash and death animation play. Disabling
        // the collider stops further hits during that time.
        Destroy(gameObject, 3.0f);

        collider.enabled = false;
    }
        
    public void LoseHP(float attack) {
        HP -= attack;
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        
        if (col.gameObject.tag == "Fish")
        {
            HP -= col.gameObject.GetComponent<Fish>().attack;
        }
    }
}

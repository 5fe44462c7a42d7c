/*
 * Charges the castle for whatever enters its trigger: 60 HP for a ship and 20 for a diver. It then
 * destroys everything except fish.
 */
using UnityEngine;

public class Castle : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.transform.tag == "Ship")
        {
            GameControllerScript.gameController.LoseHP(60);
        }
        else if (col.transform.tag == "Diver")
        {   
            GameControllerScript.gameController.LoseHP(20);
        }
        if (col.transform.tag != "Fish")
        {
            if (col.transform.tag == "Ship")
            {
                // The ship-tagged collider's parent is destroyed, which takes the whole ship with
                // it.
                Destroy(col.transform.parent.gameObject);
            }
            else
            {
                Destroy(col.gameObject);
            }
        }
    }
}

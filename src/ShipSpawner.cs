using UnityEngine;

public class ShipSpawner : MonoBehaviour
{

    public GameObject ship;
    public float delayMin;
    public float delayMax;
    // Start is called before the first frame update
    void Start()
    {
        Spawn();
    }

    // Update is called once per frame
    public void Update()
    {

    }

    void Spawn() {
        Instantiate(ship, transform.position, Quaternion.identity);
        // Spawn reschedules itself, so a ship appears every delayMin to delayMax seconds while
        // this object exists.
        Invoke("Spawn", Random.Range(delayMin, delayMax));
    }
}

using UnityEngine;

/// <summary>
/// Holds sprites and a renderer; the script itself does nothing.
/// </summary>
public class IntroStates : MonoBehaviour
{
    public Sprite[] sprity;
    public SpriteRenderer screen;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

using UnityEngine.UI;
using UnityEngine;

public class EndController : MonoBehaviour
{   
    public Text score;
    public Text highScore;
    public Text delta;
    // Start is called before the first frame update
    void Start()
    {
        score.GetComponent<Text>().text = " " + GameControllerScript.gameController.score;
        highScore.GetComponent<Text>().text = " " + GameControllerScript.gameController.highScore;

        // This is negative when the run fell short of the best. It is zero when the run set the
        // best, since GameOver already copied score into highScore.
        int difference = GameControllerScript.gameController.score - GameControllerScript.gameController.highScore;


        delta.GetComponent<Text>().text = " " + difference;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

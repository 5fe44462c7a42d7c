/*
 * Keeps a single game controller that lasts across scenes and holds the score, castle HP, play
 * boundary and high score. The first instance survives scene loads, and later copies destroy
 * themselves; other scripts reach it through the static field. In the Game scene, Prepare must
 * bind the score text and the castle before Update runs. Update then shows the score, ends the
 * game and swaps the castle sprite as HP falls. The high score is stored as JSON under the
 * persistent data path and read at startup.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;

/// <summary>
/// Gives JsonUtility an object with a score field to write and read.
/// </summary>
[System.Serializable]
class HighScore
{
    public int score;
}

public class GameControllerScript : MonoBehaviour
{
    public static GameControllerScript gameController;
    [System.Serializable]
    public class Boundary {
        public float xMin, xMax, yMin, yMax;
    }

    public Boundary gameBoundary;
    public int score;
    public GameObject castleImage;
    public Sprite[] bgImages;
    Text scoreText;

    public int highScore;

    public int maxHP = 1000;
    public int HP = 1000;
    // Start is called before the first frame update

    void Awake()
    {
        if (gameController == null) {
            DontDestroyOnLoad(gameObject);
            gameController = this;
        }
        else if (gameController != this) {
            Destroy(gameObject);
        }
    }
    void Start()
    {
        Load();
    }


    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetActiveScene().name == "Game") {
            scoreText.text = " " + score;

            if (HP <= 0 || Input.GetKeyDown("o") || Input.GetKeyDown(KeyCode.Escape)) {
                GameOver();
            }

            // The bands are checked from the lowest up. For example, maxHP 1000 and HP 250 pick
            // bgImages[3]; at 90% or more the sprite is left unchanged.
            if (HP < 0.1 * maxHP)
            {
                castleImage.GetComponent<SpriteRenderer>().sprite = bgImages[4];
            }
            else if (HP < 0.3 * maxHP)
            {
                castleImage.GetComponent<SpriteRenderer>().sprite = bgImages[3];
            }
            else if (HP < 0.5 * maxHP)
            {
                castleImage.GetComponent<SpriteRenderer>().sprite = bgImages[2];
            }
            else if (HP < 0.7 * maxHP)
            {
                castleImage.GetComponent<SpriteRenderer>().sprite = bgImages[1];
            }
            else if (HP < 0.9 * maxHP)
            {
                castleImage.GetComponent<SpriteRenderer>().sprite = bgImages[0];
            }
        }
    }
    private void OnDestroy()
    {
        Save();
    }

    /// <summary>
    /// Called at the start of each Game scene to bind that scene's objects and reset the score and HP.
    /// </summary>
    public void Prepare()
    {
        scoreText = GameObject.Find("scoreText").GetComponent<Text>();
        castleImage = GameObject.Find("CastleBuilding");
        score = 0;
        HP = maxHP;
    }

    public void LoseHP(int attack)
    {
        HP -= attack;
    }


    public void Save()
    {
        HighScore data = new HighScore();
        data.score = highScore;
        File.WriteAllText(Application.persistentDataPath + "/highscore.dat", JsonUtility.ToJson(data));
    }

    public void Load()
    {
        // If there is no file, or the JSON throws ArgumentException, the high score keeps its
        // current value.
        if (File.Exists(Application.persistentDataPath + "/highscore.dat"))
        {
            HighScore data;
            try
            {
                data = JsonUtility.FromJson<HighScore>(File.ReadAllText(Application.persistentDataPath + "/highscore.dat"));
            }
            catch (System.ArgumentException)
            {
                return;
            }

            if (data != null)
            {
                highScore = data.score;
            }
        }
    }

    public void GameOver()
    {
        // Keeps the larger of the two before saving. FishBait hides the cursor, so it is shown
        // again here.
        highScore = highScore <= score ? score : highScore;
        Save();
        Cursor.visible = true;
        if (SceneManager.GetActiveScene().name == "Game")
        {
            SceneManager.LoadScene("End Screen");
        }
        
    }
}

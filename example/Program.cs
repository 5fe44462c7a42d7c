// The start: does the host's part of the engine. It registers the scenes, loads the first, then reads
// commands from standard input, one a line, and after each prints what a player would see.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const string usage = "commands: run N | axis Horizontal|Vertical V | press o|p|Escape|Jump | mouse X Y | load SCENE | next | quit";

    // The first argument, if any, is the folder for the high score file.
    public static void Main(string[] args)
    {
        // Numbers are parsed and printed with the invariant culture, so a value such as 0.5 reads
        // the same whatever the system locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        if (args.Length > 0)
        {
            Application.persistentDataPath = args[0];
        }
        Scenes.Register();
        SceneManager.LoadScene("Intro");
        // LoadScene only marks the scene as pending, and Host.Frame builds it at the end of the
        // frame, so without this frame Show would find no active scene.
        Host.Frame();
        Show();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped with no echo and no frame.
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            try
            {
                // A missing argument throws IndexOutOfRangeException and an unreadable number
                // throws FormatException; either prints the usage and skips Show, as an unknown
                // command does.
                if (!Command(words))
                {
                    Console.WriteLine("unknown command; " + usage);
                    continue;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("bad command; " + usage);
                continue;
            }
            if (words[0] == "quit")
            {
                return;
            }
            Show();
        }
        // When input ends without a quit line, the same quit command still runs, so QuitRequest is
        // called on either path.
        Command(new[] { "quit" });
    }

    // A press or a click takes a frame, and one more lets what follows it start.
    static bool Command(string[] words)
    {
        // Each scene that Scenes builds adds a LevelManager, so load, next and quit find one in
        // any of them.
        var level = UnityEngine.Object.FindObjectOfType<LevelManager>();
        switch (words[0])
        {
            case "run":
                Host.Frame(int.Parse(words[1]));
                return true;
            case "axis":
                // Axis values and the mouse position stay until they are set again and advance no
                // frame; a later run lets the scripts read them.
                Input.SetAxis(words[1], float.Parse(words[2]));
                return true;
            case "press":
                Input.Press(words[1]);
                // Pressed keys are cleared at the end of every frame, so only the first of these
                // two frames sees the press.
                Host.Frame(2);
                return true;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]));
                return true;
            case "load":
                // Scene names can hold spaces, such as End Screen, so the words after load are
                // joined back with single spaces.
                level.LoadLevel(string.Join(" ", words.Skip(1)));
                Host.Frame(2);
                return true;
            case "next":
                level.LoadNextLevel();
                Host.Frame(2);
                return true;
            case "quit":
                level.QuitRequest();
                return true;
        }
        return false;
    }

    static void Show()
    {
        var scene = SceneManager.GetActiveScene().name;
        var controller = GameControllerScript.gameController;
        if (scene == "Game")
        {
            Console.WriteLine($"[Game] score:{GameObject.Find("scoreText").GetComponent<Text>().text} HP: {controller.HP}"
                + $" castle: {GameObject.Find("CastleBuilding").GetComponent<SpriteRenderer>().sprite.name} high score: {controller.highScore}"
                + $" ships: {Count<ShipController>()} divers: {Count<Diver>()} fish: {Count<Fish>()}");
        }
        else if (scene == "End Screen")
        {
            var end = UnityEngine.Object.FindObjectOfType<EndController>();
            Console.WriteLine($"[End Screen] score:{end.score.text} high score:{end.highScore.text} difference:{end.delta.text}");
        }
        else
        {
            Console.WriteLine($"[{scene}]");
        }
    }

    /// <summary>
    /// FindObjectsOfType reads Host.objects, from which prefabs were removed, so templates are not
    /// counted; an object waiting on a delayed Destroy still counts until it is removed.
    /// </summary>
    static int Count<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>().Length;
}

using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty world with the example's scenes and a high score folder of its own.
public abstract class World : System.IDisposable
{
    protected readonly string highScoreFile;

    protected World()
    {
        Host.Reset();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        highScoreFile = Path.Combine(Application.persistentDataPath, "highscore.dat");
        Scenes.Register();
    }

    public void Dispose() => Directory.Delete(Application.persistentDataPath, true);

    // The load takes effect at the end of the first frame; the second starts the scene.
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Frame(2);
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static GameControllerScript Controller => GameControllerScript.gameController;

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    protected static T[] All<T>() where T : Object => Object.FindObjectsOfType<T>();

    // Points the mouse at a point of the world.
    protected static void Mouse(float x, float y)
    {
        var at = Camera.main.transform.position;
        float pixels = 450 / Camera.main.orthographicSize;
        Input.mousePosition = new Vector3(800 + (x - at.x) * pixels, 450 + (y - at.y) * pixels);
    }

    protected static Diver DropDiver(float x, float y) =>
        Object.Instantiate(Find<ShipSpawner>().ship.GetComponent<ShipController>().diver, new Vector3(x, y), Quaternion.identity).GetComponent<Diver>();
}

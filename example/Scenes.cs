// Builds the game's three scenes in code, as the engine would load them from the scene files, which are not
// part of this repository. Every sprite, material and movie is a blank placeholder.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // The scenes in build order.
    public static void Register()
    {
        // Registration order sets the build indices: Intro is 0, Game 1 and End Screen 2.
        Host.AddScene("Intro", Intro);
        Host.AddScene("Game", Game);
        Host.AddScene("End Screen", EndScreen);
    }

    /// <summary>
    /// The object joins play at once, because the GameObject constructor adds it to Host.objects.
    /// The parent is set before the position, and the position setter takes world coordinates, so x
    /// and y are world coordinates for a child too: splashStart, made at (8, -2) under the Player
    /// at (8, -2), gets a local offset of (0, 0).
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.parent = parent?.transform;
        made.transform.position = new Vector3(x, y);
        return made;
    }

    static GameObject Scale(GameObject made, float width, float height)
    {
        made.transform.localScale = new Vector3(width, height, 1);
        return made;
    }

    /// <summary>
    /// While Host builds a scene, Wake does nothing, so no Awake runs during these AddComponent
    /// calls; each behaviour wakes only after the whole scene exists and its fields are set.
    /// </summary>
    static void Intro()
    {
        Make("Music Player").AddComponent<MusicPlayer>();
        Make("Movie Player").AddComponent<MoviePlayer>().vid = new MovieTexture { name = "intro movie" };
        var states = Make("Intro States").AddComponent<IntroStates>();
        states.sprity = new[] { new Sprite(), new Sprite() };
        states.screen = states.gameObject.AddComponent<SpriteRenderer>();
        Make("Level Manager").AddComponent<LevelManager>();
    }

    static void Game()
    {
        var controller = Make("Game Controller", tag: "GameController").AddComponent<GameControllerScript>();
        // The playing field is 20 units wide and 12 high, centred on the origin.
        controller.gameBoundary = new GameControllerScript.Boundary { xMin = -10, xMax = 10, yMin = -6, yMax = 6 };
        controller.bgImages = new Sprite[5];
        for (int i = 0; i < 5; i++)
        {
            controller.bgImages[i] = new Sprite { name = "castle " + (i + 1) };
        }
        controller.maxHP = controller.HP = 200;
        Make("Game Preparer").AddComponent<GamePreparer>();
        Make("scoreText").AddComponent<Text>();
        // Its sprite starts as castle 0, which is not in bgImages, and Show prints this name, so a
        // change of castle image shows in the output.
        Make("CastleBuilding").AddComponent<SpriteRenderer>().sprite = new Sprite { name = "castle 0" };
        // The castle is 12 units high, the full height of the boundary, at x = -9 near its left
        // edge, and its collider is a trigger.
        var castle = Scale(Make("Castle", -9), 1, 12);
        castle.AddComponent<Castle>();
        castle.AddComponent<BoxCollider2D>().isTrigger = true;

        // The camera starts where it aims, at the player clamped into the boundary.
        var camera = Make("Main Camera", 10 - 3 * 16f / 9, -2, tag: "MainCamera");
        // Half the view is 3 units high; on the stub's 1600 by 900 screen, half its width is 3 *
        // 16 / 9, about 5.33, so the start x of 10 - 5.33 = 4.67 puts the camera's right edge on
        // xMax.
        camera.AddComponent<Camera>().orthographicSize = 3;
        camera.AddComponent<Rigidbody2D>().gravityScale = 0;
        camera.AddComponent<CameraController>().hardness = 1;
        Make("Background").AddComponent<BackgroundMover>().depth = 0.5f;

        var waves = Make("WaterManager", tag: "WaterManager").AddComponent<WaveScript>();
        waves.springHardness = 0.02f;
        waves.damping = 0.04f;
        waves.spread = 0.02f;
        waves.nodesPerUnit = 2;
        waves.lineThickness = 0.1f;
        waves.seaLength = 1;
        waves.seaSpeed = 0.05f;
        waves.seaAmplitude = 0.1f;
        waves.sideMargin = 2;
        waves.mat = new Material();
        waves.splashObject = Host.Prefab(Make("Splash"));
        // Host.Prefab takes Splash and Water Mesh out of play as templates; the MeshFilter added
        // afterwards goes on the template, and Wake never reaches it because Wake only looks at
        // objects in play.
        waves.waterMesh = Host.Prefab(Make("Water Mesh"));
        waves.waterMesh.AddComponent<MeshFilter>();

        var player = Make("Player", 8, -2, tag: "Player").AddComponent<Player>();
        player.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
        player.gameObject.AddComponent<Animator>();
        player.speed = 5;
        player.boundaryMargin = 0.5f;
        // splashStart sits on the player and splashRange 3 units above it; both are children, so
        // they move with it.
        player.splashStart = Make("splashStart", 8, -2, player.gameObject).transform;
        player.splashRange = Make("splashRange", 8, 1, player.gameObject).transform;
        player.splashSpeed = 1;
        player.splashInterval = 1;
        player.sparks = Host.Prefab(Make("Sparks"));

        var bait = Make("Fish Bait", 6, -2.5f).AddComponent<FishBait>();
        bait.fishCount = 3;
        bait.fish = Host.Prefab(Scale(Make("Fish", tag: "Fish"), 0.5f, 0.5f));
        bait.fish.AddComponent<Rigidbody2D>().gravityScale = 0;
        bait.fish.AddComponent<BoxCollider2D>();
        bait.fish.AddComponent<SpriteRenderer>();
        bait.fish.AddComponent<AudioSource>();
        bait.fish.AddComponent<AudioSource>();
        var fish = bait.fish.AddComponent<Fish>();
        fish.maxSpeed = 3;
        fish.acceleration = 2;
        fish.attack = 5;

        var spawner = Make("Ship Spawner", 8, 0.4f).AddComponent<ShipSpawner>();
        spawner.delayMin = 4;
        spawner.delayMax = 6;
        spawner.ship = Ship();
        Make("Level Manager").AddComponent<LevelManager>();
    }

    // There are no joints here to hold the flotation to the hull, so the ship's body starts with its sailing
    // velocity and the flotation's thrust is left at 0.
    static GameObject Ship()
    {
        var ship = Make("Ship");
        var body = ship.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        body.velocity = new Vector2(-3, 0);
        // The hull is a child that carries the Ship tag and the collider, 1.5 by 0.5; the root
        // itself stays Untagged.
        Scale(Make("Hull", 0, 0, ship, "Ship"), 1.5f, 0.5f).AddComponent<BoxCollider2D>();
        var controller = ship.AddComponent<ShipController>();
        controller.flotation = Make("Flotation", 0, -0.2f, ship);
        controller.flotation.AddComponent<Rigidbody2D>().gravityScale = 0;
        controller.groundCheckStart = Make("Ground Check Start", 0, -0.3f, ship).transform;
        controller.groundCheckEnd = Make("Ground Check End", 0, -0.7f, ship).transform;
        controller.engine = Make("Engine", 0.6f, -0.6f, ship);
        controller.engine.AddComponent<ParticleSystem>();
        controller.splashForce = 1;
        controller.splashInterval = 1;

        controller.destroyedShip = Host.Prefab(Make("Wreck"));
        controller.destroyedShip.AddComponent<Rigidbody2D>();
        controller.destroyedShip.AddComponent<BoxCollider2D>();
        controller.destroyedShip.AddComponent<DestroyedShip>();

        controller.diver = Host.Prefab(Scale(Make("Diver", tag: "Diver"), 0.5f, 1));
        controller.diver.AddComponent<Rigidbody2D>().gravityScale = 0.2f;
        controller.diver.AddComponent<CapsuleCollider2D>();
        controller.diver.AddComponent<Animator>();
        controller.diver.AddComponent<ParticleSystem>();
        var diver = controller.diver.AddComponent<Diver>();
        diver.minDepth = 0.5f;
        diver.maxDepth = 1;
        diver.swimForce = 50;
        diver.HP = 10;
        // Host.Prefab removes the ship and all its children from play together, so no frame ever
        // runs the spawner's template.
        return Host.Prefab(ship);
    }

    static void EndScreen()
    {
        var end = Make("End Controller").AddComponent<EndController>();
        end.score = Make("Score").AddComponent<Text>();
        end.highScore = Make("High Score").AddComponent<Text>();
        end.delta = Make("Delta").AddComponent<Text>();
        Make("Level Manager").AddComponent<LevelManager>();
    }
}

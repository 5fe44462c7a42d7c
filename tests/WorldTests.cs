/*
 * Checks the fish, the bait, the player, jumps, the wave surface, splashes, the camera and the
 * background in the Game scene. Most tests point the mouse or press inputs and then run frames.
 * Waves are probed directly through Splash and through the yPosition and xPosition arrays of the
 * surface points. Two helpers press Jump and count the Sparks objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldTests : World
{
    [Fact]
    public void Fish_spawn_round_the_bait_that_follows_the_mouse_and_gather_there()
    {
        SceneManager.LoadScene("Game");
        // One frame instead of Load's two, so the fish are checked where they spawned, before they
        // move.
        Host.Frame();
        var bait = Find<FishBait>().transform;
        var fish = All<Fish>();
        Assert.Equal(3, fish.Length);
        // Each fish is within 0.5 of the bait on both axes.
        Assert.All(fish, f => Assert.True(Mathf.Abs(f.transform.position.x - bait.position.x) <= 0.5f && Mathf.Abs(f.transform.position.y - bait.position.y) <= 0.5f));
        Assert.False(Cursor.visible);
        Mouse(-2, -4);
        Host.Frame(300);
        Assert.Equal(-2, bait.position.x, 3);
        Assert.All(fish, f => Assert.True(((Vector2)f.transform.position - new Vector2(-2, -4)).magnitude < 0.1f));
    }

    [Fact]
    public void Fish_speed_is_capped_they_face_the_bait_and_stay_below_the_waves()
    {
        Load("Game");
        Mouse(9, 5);
        Host.Frame();
        var fish = Find<Fish>();
        // Toward a mouse at (9, 5) the velocity is capped at 3 on each axis.
        Assert.Equal(new Vector2(3, 3), fish.GetComponent<Rigidbody2D>().velocity);
        Assert.True(fish.GetComponent<SpriteRenderer>().flipX);
        // Facing the bait up and to the right gives a tilt strictly between 0° and 90°.
        Assert.InRange(fish.transform.rotation.eulerAngles.z, 1, 89);
        Host.Frame(100);
        // The bait is at y 5, yet the fish stop at -1.5, below the waves.
        Assert.Equal(-1.5f, fish.transform.position.y, 4);
        Mouse(-9, -3);
        Host.Frame();
        Assert.False(fish.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void The_player_moves_with_the_axes_inside_the_boundary()
    {
        Load("Game");
        var player = Find<Player>().transform;
        Input.SetAxis("Horizontal", 1);
        Host.Frame(50);
        // Fifty frames at full right input end at the boundary, just under x 9.8.
        Assert.InRange(player.position.x, 9.5f, 9.8f);
        Input.SetAxis("Horizontal", -1);
        Host.Frame(20);
        Assert.True(player.position.x < 9);
    }

    [Fact]
    public void Jump_strikes_the_water_with_sparks_and_only_a_hit_starts_the_cooldown()
    {
        Load("Game");
        var player = Find<Player>().transform;
        // At y -5 the player is too deep for a jump to reach the water, so there are no sparks.
        player.position = new Vector3(8, -5);
        Jump();
        Assert.Equal(0, Sparks());
        player.position = new Vector3(8, -2);
        Jump();
        int sparks = Sparks();
        Assert.True(sparks > 0);
        // A jump straight after a hit falls in the cooldown, so the spark count does not change.
        Jump();
        Assert.Equal(sparks, Sparks());
        Host.Frame(5);
        // Five frames after the hit the surface has risen above 0.5.
        Assert.True(Find<WaveScript>().yPosition.Max() > 0.5f);
        Assert.Equal(200, Controller.score);
    }

    // The press is read in the frame's Update and acted on at the next frame's physics step.
    static void Jump()
    {
        Input.Press("Jump");
        Host.Frame(2);
    }

    static int Sparks() => All<Transform>().Count(t => t.gameObject.name == "Sparks");

    [Fact]
    public void The_water_surface_springs_back_after_a_splash_that_travels()
    {
        Load("Game");
        var waves = Find<WaveScript>();
        var triggers = All<BoxCollider2D>().Where(c => c.gameObject.name == "WaveTrigger").ToList();
        // There is one trigger between each pair of neighbouring surface points, all on layer 8,
        // which the LayerMask table names Waves.
        Assert.Equal(waves.xPosition.Length - 1, triggers.Count);
        Assert.All(triggers, c => Assert.Equal(8, c.gameObject.layer));
        waves.Splash(0, 1);
        Host.Frame(6);
        // A splash at x 0 lifts point 24 above 1 and within 6 frames has carried more than 0.3 as
        // far as point 27.
        Assert.True(waves.yPosition[24] > 1 && waves.yPosition[27] > 0.3f);
        Host.Frame(500);
        // After 500 frames every point is back within 0.2 of rest.
        Assert.All(waves.yPosition, y => Assert.InRange(y, -0.2f, 0.2f));
    }

    /// <summary>
    /// At x 20 the splash misses the water, and a velocity of 1 is too hard; only 0.2 at x 0 makes
    /// a Splash object, and 101 frames later it is gone.
    /// </summary>
    [Theory]
    [InlineData(20, 0.2f, false)]
    [InlineData(0, 0.2f, true)]
    [InlineData(0, 1, false)]
    public void Only_a_light_splash_on_the_water_throws_up_a_splash(float x, float velocity, bool splash)
    {
        Load("Game");
        Find<WaveScript>().Splash(x, velocity);
        Assert.Equal(splash, GameObject.Find("Splash") != null);
        Host.Frame(101);
        Assert.Null(GameObject.Find("Splash"));
    }

    [Fact]
    public void A_body_entering_the_water_splashes_with_its_fall_speed()
    {
        Load("Game");
        var stone = new GameObject("Stone");
        stone.transform.position = new Vector3(0, 0.7f);
        stone.AddComponent<BoxCollider2D>().isTrigger = true;
        var body = stone.AddComponent<Rigidbody2D>();
        // With no gravity the stone keeps falling at 0.2, so it reaches the wave triggers just
        // below it within 60 frames.
        body.gravityScale = 0;
        body.velocity = new Vector2(0, -0.2f);
        Host.Frame(60);
        Assert.NotNull(GameObject.Find("Splash"));
    }

    [Fact]
    public void The_camera_springs_toward_the_clamped_player_and_the_background_moves_by_parallax()
    {
        Load("Game");
        var camera = Camera.main.transform;
        var start = (Vector2)camera.position;
        Find<Player>().transform.position = new Vector3(-9, -5);
        Host.Frame(2);
        // The player at (-9, -5) is clamped to (-10 + 3 * 16 / 9, -3), and 3 * 16 / 9 is the
        // half-width of a 16:9 view of orthographic size 3; the camera's velocity is 0.02 of the
        // gap from its start.
        var expected = (new Vector2(-10 + 3 * 16f / 9, -3) - start) * 0.02f;
        var velocity = camera.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(expected.x, velocity.x, 4);
        Assert.Equal(expected.y, velocity.y, 4);
        var background = Find<BackgroundMover>().transform.position;
        // The background sits at half the camera's position on both axes.
        Assert.Equal(camera.position.x * 0.5f, background.x, 4);
        Assert.Equal(camera.position.y * 0.5f, background.y, 4);
    }
}

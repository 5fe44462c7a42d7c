/*
 * Checks ships, wrecks and divers in the Game scene by moving them by hand, pressing keys and
 * running frames. A ship is spawned at once and replaced on a timer. A ship that sinks scores 200
 * and leaves a wreck and divers. Each diver sinks, swims left and gives 25 points when fish kill
 * it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShipTests : World
{
    [Fact]
    public void The_spawner_sends_a_ship_at_once_then_one_every_4_to_6_seconds()
    {
        Load("Game");
        var first = Assert.Single(All<ShipController>());
        // With 0.02 s frames, 195 frames (3.9 s) stay under the 4-second minimum, and 305 in all
        // (6.1 s) pass the 6-second maximum.
        Host.Frame(195);
        Assert.Single(All<ShipController>());
        Host.Frame(110);
        Assert.NotSame(first, Assert.Single(All<ShipController>()));
    }

    [Fact]
    public void A_sunk_ship_scores_200_and_leaves_2_or_3_divers_and_a_wreck_that_sinks_away()
    {
        Load("Game");
        // In this scene the p key sinks the ship within one frame.
        Input.Press("p");
        Host.Frame();
        Assert.Equal(200, Controller.score);
        Assert.Empty(All<ShipController>());
        Assert.InRange(All<Diver>().Length, 2, 3);
        var wreck = Find<DestroyedShip>();
        Assert.True(wreck != null);
        Host.Frame(100);
        Assert.True(wreck == null);
    }

    /// <summary>
    /// Rolled 150° above water the ship floats; rolled 180°, or under the water at y -2, it sinks,
    /// even upright at x 13; score / 200 turns the 0 or 200 points into 0 or 1 wreck.
    /// </summary>
    [Theory]
    [InlineData(8, 0.4f, 150, 0)]
    [InlineData(8, 0.4f, 180, 200)]
    [InlineData(8, -2, 180, 200)]
    [InlineData(13, -2, 0, 200)]
    public void A_ship_that_capsizes_or_goes_under_sinks_once(float x, float y, float roll, int score)
    {
        Load("Game");
        var ship = Find<ShipController>().transform;
        ship.position = new Vector3(x, y);
        ship.rotation = Quaternion.Euler(0, 0, roll);
        Host.Frame();
        Assert.Equal(score, Controller.score);
        Assert.Equal(score / 200, All<DestroyedShip>().Length);
    }

    [Fact]
    public void The_thrust_turns_with_the_flotation()
    {
        Load("Game");
        var ship = Find<ShipController>();
        ship.horSpeed = 10;
        // Turning the flotation by 90° swings its x-axis thrust to the world y axis.
        ship.flotation.transform.rotation = Quaternion.Euler(0, 0, 90);
        Host.Frame();
        var velocity = ship.flotation.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(0, velocity.x, 4);
        Assert.Equal(0.2f, velocity.y, 4);
    }

    [Fact]
    public void The_engine_runs_only_in_the_water()
    {
        Load("Game");
        var ship = Find<ShipController>();
        var engine = ship.engine.GetComponent<ParticleSystem>();
        Host.Frame();
        Assert.True(engine.isPlaying);
        // Lifting the ship 3 units takes it out of the water.
        ship.transform.position += new Vector3(0, 3);
        Host.Frame();
        Assert.False(engine.isPlaying);
    }

    [Fact]
    public void A_ship_that_lands_on_the_water_pushes_it_down()
    {
        Load("Game");
        var ship = Find<ShipController>();
        ship.transform.position += new Vector3(0, 1);
        ship.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -2);
        var waves = Find<WaveScript>();
        float lowest = 0;
        for (int i = 0; i < 25; i++)
        {
            Host.Frame();
            // The lowest surface point is tracked over all 25 frames, since the dip passes.
            lowest = Mathf.Min(lowest, waves.yPosition.Min());
        }
        Assert.True(lowest < -0.5f);
    }

    [Fact]
    public void A_diver_sinks_swims_left_and_dies_to_fish_bites()
    {
        Load("Game");
        // The mouse, and with it the bait, is kept well below the diver so that fish do not reach
        // it yet.
        Mouse(0, -5);
        var diver = DropDiver(4, -2);
        Host.Frame(75);
        var at = diver.transform.position;
        Assert.InRange(at.y, -3.1f, -2.5f);
        Host.Frame(10);
        Assert.True(diver.transform.position.x < at.x);
        Assert.Equal(at.y, diver.transform.position.y);
        // Putting the bait one unit left of the diver brings the fish onto it.
        Mouse(diver.transform.position.x - 1, at.y);
        Host.Frame(60);
        Assert.Equal(25, Controller.score);
        Assert.True(diver.GetComponent<ParticleSystem>().isPlaying);
        Assert.Contains(All<AudioSource>(), sound => sound.isPlaying);
        Host.Frame(150);
        Assert.True(diver == null);
    }

    [Fact]
    public void A_diver_dies_only_once()
    {
        Load("Game");
        var diver = DropDiver(4, -2);
        // The first 10 HP kill the diver; the second call must not score a second 25.
        diver.LoseHP(10);
        Host.Frame();
        diver.LoseHP(10);
        Host.Frame();
        Assert.Equal(25, Controller.score);
    }
}

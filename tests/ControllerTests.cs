/*
 * Checks the game controller, level manager, music player, movie player and castle damage by
 * loading scenes through World and running frames. The high score is JSON in a file under a
 * temporary data folder, and each test sets it up or leaves it missing. LoseGame plays a game with
 * a high score of 300 to its end, either by a key or by HP reaching zero, so that the end-of-game
 * tests share one route to the End Screen.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ControllerTests : World
{
    [Fact]
    public void Game_start_loads_the_high_score_keeps_one_controller_and_resets_the_score()
    {
        // The file is written before the scene loads so that the controller finds it when it
        // starts.
        File.WriteAllText(highScoreFile, "{\"score\":300}");
        Load("Game");
        var first = Controller;
        Assert.Equal(300, first.highScore);
        first.score = 50;
        Load("Intro");
        Load("Game");
        // A second load of Game must not add a controller; the first instance stays, and its score
        // of 50 shows reset as " 0", with a leading space.
        Assert.Same(first, Assert.Single(All<GameControllerScript>()));
        Assert.Equal(" 0", GameObject.Find("scoreText").GetComponent<Text>().text);
    }

    [Theory]
    [InlineData(null)]
    [InlineData("not json")]
    public void A_missing_or_broken_high_score_file_leaves_the_high_score(string text)
    {
        // With null nothing is written, so the file does not exist at all.
        if (text != null)
        {
            File.WriteAllText(highScoreFile, text);
        }
        Load("Game");
        Assert.Equal(0, Controller.highScore);
    }

    /// <summary>
    /// The "o" key with 500 beats the stored 300, so 500 is saved; Escape, or HP run out (null),
    /// with 100 keeps 300.
    /// </summary>
    [Theory]
    [InlineData("o", 500, 500)]
    [InlineData("Escape", 100, 300)]
    [InlineData(null, 100, 300)]
    public void Game_over_saves_the_larger_score_shows_the_cursor_and_ends(string key, int score, int best)
    {
        LoseGame(key, score);
        Assert.Equal("End Screen", Scene);
        Assert.Equal(best, Controller.highScore);
        Assert.Equal("{\"score\":" + best + "}", File.ReadAllText(highScoreFile));
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void The_end_screen_shows_the_score_the_high_score_and_how_far_the_run_fell_short()
    {
        LoseGame("o", 100);
        var end = Find<EndController>();
        // The shortfall is score minus high score: 100 - 300 gives " -200".
        Assert.Equal((" 100", " 300", " -200"), (end.score.text, end.highScore.text, end.delta.text));
    }

    [Fact]
    public void A_new_game_after_one_lost_on_HP_starts_with_full_HP()
    {
        LoseGame(null, 0);
        Find<LevelManager>().LoadLevel("Game");
        // Ten frames give the level load time to take effect and the new game time to start.
        Host.Frame(10);
        Assert.Equal("Game", Scene);
        Assert.Equal(Controller.maxHP, Controller.HP);
    }

    // Plays a game with a high score of 300 on file to its end, by a key or, with none, by HP run out.
    void LoseGame(string key, int score)
    {
        File.WriteAllText(highScoreFile, "{\"score\":300}");
        Load("Game");
        Controller.score = score;
        if (key == null)
        {
            // Zero HP ends the game without a key press.
            Controller.HP = 0;
        }
        else
        {
            Input.Press(key);
        }
        // Two frames let the game over be noticed and the End Screen load take effect.
        Host.Frame(2);
    }

    [Fact]
    public void A_ship_that_reaches_the_castle_costs_60_HP_and_goes_whole()
    {
        Load("Game");
        var ship = Find<ShipController>();
        var hull = GameObject.FindGameObjectWithTag("Ship");
        Host.Frame(300);
        // HP starts at 200, so a ship reaching the castle leaves 140.
        Assert.Equal(140, Controller.HP);
        // Destroyed objects compare equal to null, so this holds only once both the ship and its
        // hull are gone.
        Assert.True(ship == null && hull == null);
    }

    [Theory]
    [InlineData("Diver", 20, true)]
    [InlineData("Wreck", 0, true)]
    [InlineData("Fish", 0, false)]
    public void At_the_castle_a_diver_costs_20_fish_pass_and_anything_else_goes(string name, int cost, bool goes)
    {
        Load("Game");
        var ship = Find<ShipSpawner>().ship.GetComponent<ShipController>();
        var prefab = name == "Diver" ? ship.diver : name == "Wreck" ? ship.destroyedShip : Find<FishBait>().fish;
        // The copy is placed at (-9, -3) and given 100 frames to reach the castle.
        var copy = Object.Instantiate(prefab, new Vector3(-9, -3), Quaternion.identity);
        Host.Frame(100);
        Assert.Equal(200 - cost, Controller.HP);
        Assert.Equal(goes, copy == null);
    }

    [Fact]
    public void The_castle_sprite_follows_the_HP_thresholds()
    {
        Load("Game");
        var castle = GameObject.Find("CastleBuilding").GetComponent<SpriteRenderer>();
        // Each HP sits at or just below a band edge (180, 140, 100, 60, 20), so 180 still shows
        // castle 0 and 179 shows castle 1.
        foreach (var (hp, sprite) in new[] { (180, "castle 0"), (179, "castle 1"), (139, "castle 2"), (99, "castle 3"), (59, "castle 4"), (19, "castle 5") })
        {
            Controller.HP = hp;
            Host.Frame();
            Assert.Equal(sprite, castle.sprite.name);
        }
    }

    [Fact]
    public void The_level_manager_loads_by_name_and_by_build_order_and_quits()
    {
        Load("Intro");
        Find<LevelManager>().LoadNextLevel();
        Host.Frame(2);
        // Intro has build index 0, so the next level is Game at index 1.
        Assert.Equal(("Game", 1), (Scene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex));
        Find<LevelManager>().LoadLevel("End Screen");
        Host.Frame();
        Assert.Equal("End Screen", Scene);
        Controller.highScore = 42;
        Find<LevelManager>().QuitRequest();
        // Quitting destroys every object and saves the high score set just before.
        Assert.Empty(All<Transform>());
        Assert.Equal("{\"score\":42}", File.ReadAllText(highScoreFile));
    }

    [Fact]
    public void One_music_player_survives_scene_loads()
    {
        Load("Intro");
        var music = Find<MusicPlayer>();
        Load("Game");
        Load("Intro");
        // The player from Intro persists, and coming back to Intro must not make a second one.
        Assert.Same(music, Assert.Single(All<MusicPlayer>()));
    }

    [Fact]
    public void The_intro_movie_plays_on_start()
    {
        Load("Intro");
        Assert.True(Find<MoviePlayer>().vid.isPlaying);
    }
}

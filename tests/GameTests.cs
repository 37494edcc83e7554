/*
 * Drives the game only through Host commands and the engine's static state. Each test loads a
 * scene, clicks buttons, holds keys, sets axes and runs time. It then checks the scene name, which
 * objects exist, animator controller names and saved PlayerPrefs. The helpers read objects by
 * name, and they read the four player slots of a pref as one digit string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.GameObject;

// One class: the engine and PlayerPrefs are static, so the tests run one after another.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this constructor resets the static scenes,
    /// prefs, keys and axes before every test; without it a saved slot or held key would leak into
    /// the next test.
    /// </summary>
    public GameTests()
    {
        Scenes.Register();
        PlayerPrefs.Saved.Clear();
        Input.HeldKeys.Clear();
        Input.Axes.Clear();
        Application.isPlaying = true;
    }

    static void Do(params string[] commands) => Array.ForEach(commands, Host.Execute);
    static string Controller(string name) => Find(name).GetComponent<Animator>().runtimeAnimatorController.name;
    static string Sprite(string name) => Find(name).GetComponent<Image>().sprite.name;
    /// <summary>
    /// Joins the ints stored under key1 to key4: play1=0 and the rest 1 gives "0111".
    /// </summary>
    static string Prefs(string key) => string.Concat(Enumerable.Range(1, 4).Select(slot => PlayerPrefs.GetInt(key + slot)));
    static PlataformSpawner Spawner => Find("Spawner").GetComponent<PlataformSpawner>();
    static GameObject Copy(GameObject prefab, Vector2 at) => UnityEngine.Object.Instantiate(prefab, at, new Quaternion(0, 0, 0, 0));

    [Fact]
    public void SceneButtonsLoadTheSceneInTheirField()
    {
        // Each tuple gives the scene to load, the button on the object named like that scene, and
        // the scene expected after a 0.02 s run.
        foreach (var (scene, button, next) in new[] { ("Menu", "escenePlay", "Players"), ("Menu", "esceneOptions", "Options"), ("Store", "esceneMenu", "Menu"), ("Menu", "StoreGame", "Store"), ("Selection", "EnterGame", "Game") })
        {
            Engine.Load(scene);
            Do($"click {scene} {button}", "run 0.02");
            Assert.Equal(next, Engine.SceneName);
        }
    }

    [Fact]
    public void ExitPanelShowsAndHidesEscapeOpensItOrGoesBackAndExitQuits()
    {
        Engine.Load("Menu");
        Do("click Menu ExitCanvas");
        Assert.NotNull(Find("ExitPanel"));
        Do("click Menu CloseExitCanvas");
        Assert.Null(Find("ExitPanel"));
        // Escape is never released, so it is still held when Options loads, and there it leads
        // back to Menu.
        Do("key escape", "run 0.02");
        Assert.NotNull(Find("ExitPanel"));
        Engine.Load("Options");
        Do("run 0.02");
        Assert.Equal("Menu", Engine.SceneName);
        Do("click Menu ExitGame");
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void PlayerCountButtonsLoadThePickerAndMarkTheSlotsLeftOut()
    {
        // Slot n reads 0 when that player takes part and 1 when left out, so Plays2 marks slots 3
        // and 4: "0011".
        foreach (var (button, play) in new[] { ("Plays1", "0111"), ("Plays2", "0011"), ("Plays3", "0001"), ("Plays4", "0000") })
        {
            Engine.Load("Players");
            Do($"click Players {button}", "run 0.02");
            Assert.Equal("Selection", Engine.SceneName);
            Assert.Equal(play, Prefs("play"));
        }
    }

    [Fact]
    public void PickerCyclesColourAndLookBothWaysAndSaveWritesThemForItsSlot()
    {
        Engine.Load("Selection");
        // Colours follow the order red, yellow, blue, pink and wrap. One step back from red is
        // pink, and two forward from pink give yellow, stored as 1. For looks, one step back gives
        // look9 and two steps forward from there give look1; both match looks 0 to 9 wrapping,
        // with a start at 0.
        Do("click Picker2 NegativeColor", "click Picker2 NegativeAnim");
        Assert.Equal("pink", Sprite("Picker2Color"));
        Assert.Equal("look9-pink", Controller("Picker2Anim"));
        Do("click Picker2 PlusColor", "click Picker2 PlusColor", "click Picker2 PlusAnim", "click Picker2 PlusAnim");
        Assert.Equal("yellow", Sprite("Picker2Color"));
        Assert.Equal("look1-yellow", Controller("Picker2Anim"));
        Do("click Picker2 Save");
        Assert.Equal("0100", Prefs("color"));
        Assert.Equal("0100", Prefs("anim"));
    }

    [Fact]
    public void PlayersTakeTheSavedColourAndLookAndSlotsLeftOutAreRemoved()
    {
        string[] colours = { "red", "yellow", "blue", "pink" };
        // Slot n gets colour n-1 and look n+5, so slot 3 should show look8-blue.
        for (int slot = 1; slot <= 4; slot++)
        {
            PlayerPrefs.SetInt($"color{slot}", slot - 1);
            PlayerPrefs.SetInt($"anim{slot}", slot + 5);
        }
        Engine.Load("Game");
        Do("run 0.02");
        for (int slot = 1; slot <= 4; slot++)
            Assert.Equal($"look{slot + 5}-{colours[slot - 1]}", Controller($"Player{slot}"));

        // Only slot 3 is marked out, so only Player3 goes and Player4 stays.
        PlayerPrefs.SetInt("play3", 1);
        Engine.Load("Game");
        Do("run 0.02");
        Assert.NotNull(Find("Player4"));
        Assert.Null(Find("Player3"));
    }

    [Fact]
    public void AxisMovesAndFlipsThePlayerAndTheUpKeyJumpsFromTheGround()
    {
        Engine.Load("Game");
        var player = Find("Player1");
        var animator = player.GetComponent<Animator>();
        // After a 0.1 s settle, 0.5 s at axis 1 from -3.6 should move the player between -1.8 and
        // -1.6, allowing up to 0.05 s of start-up at 4 units a second.
        Do("run 0.1", "axis Horizontal1 1", "run 0.5");
        Assert.InRange(player.transform.position.x, -3.6f + 4f * 0.45f, -3.6f + 4f * 0.5f);
        Assert.True(animator.GetBool("Walking") && !player.GetComponent<SpriteRenderer>().flipX);
        Do("axis Horizontal1 -1", "run 0.1");
        Assert.True(player.GetComponent<SpriteRenderer>().flipX);
        Do("axis Horizontal1 0", "run 0.1");
        Assert.False(animator.GetBool("Walking") || animator.GetBool("Jump"));
        // W is Player1's up key; after 0.1 s the player is above -1.5 with Jump set.
        Do("key W", "run 0.1");
        Assert.True(player.transform.position.y > -1.5f && animator.GetBool("Jump"));
    }

    [Fact]
    public void AirJumpsAreAtMostDoubleJumpsOnePerDelayAndAJumpPowerUpRefillsThem()
    {
        Engine.Load("Game");    // the first platforms come after 1.5 s, so nothing else gives ground
        Do("key W");
        var player = Find("Player1");
        var body = player.GetComponent<Rigidbody2D>();
        var jumps = new List<float>();
        // The loop steps frame by frame for about 1.46 s. A frame whose vertical speed rises more
        // than 1 over the previous frame counts as a jump. After 0.89 s, each frame where
        // doubleJumps is 1 drops a jump power-up onto the player.
        for (float start = Engine.Time, before = 0f; Engine.Time - start < 1.46f; before = body.velocity.y)
        {
            if (Engine.Time - start > 0.89f && player.GetComponent<JoshScript>().doubleJumps == 1)
                Copy(Spawner.PowerUps[0], player.transform.position);
            Engine.Frame();
            if (body.velocity.y > before + 1f)
                jumps.Add(Engine.Time - start);
        }
        // The test expects four jumps, no two closer than 0.4 s, and the third only after the
        // refill window opens.
        Assert.Equal(4, jumps.Count);
        Assert.True(jumps[2] > 0.9f);
        for (int i = 1; i < jumps.Count; i++)
            Assert.True(jumps[i] - jumps[i - 1] >= 0.4f);
        Assert.Equal(2, player.GetComponent<JoshScript>().doubleJumps);

        // Still in reach of the ground for a few steps after the jump: the held key spends no two air jumps at once.
        Engine.Load("Game");
        var josh = Find("Player1").GetComponent<JoshScript>();
        (josh.extraHeight, josh.doubleJumps) = (0.5f, 2);
        // W is still held from the first part.
        Do("run 1");
        Assert.True(josh.GetComponent<Rigidbody2D>().velocity.y > 5f);
    }

    [Fact]
    public void PowerUpsGoWhenAPlayerTakesThemAndAHeartRevivesOnceFromTheKillTrigger()
    {
        Engine.Load("Game");
        Do("run 0.1");
        var player = Find("Player1");
        var body = player.GetComponent<Rigidbody2D>();
        // The heart lands on the player and is taken at once, while the jump power-up at (0, -3)
        // is out of reach and stays.
        Copy(Spawner.PowerUps[1], player.transform.position);
        Copy(Spawner.PowerUps[0], new Vector2(0f, -3f));
        Do("run 0.02");
        Assert.Null(Find("HeartPowerUp(Clone)"));
        Assert.NotNull(Find("JumpPowerUp(Clone)"));

        // The first drop to -6.2 spends the heart and puts the player 1 unit above the spawner's
        // platform position; the second, with no heart left, removes the player.
        body.position = new Vector2(0f, -6.2f);
        Do("run 0.02");
        Assert.Equal(PlataformSpawner.PlatformPosicion + new Vector2(0f, 1f), body.position);
        Do("run 0.02");
        body.position = new Vector2(0f, -6.2f);
        Do("run 0.02");
        Assert.Null(Find("Player1"));
    }

    [Fact]
    public void SpawnerDropsTwoPlatformsOnOppositeSidesAndSometimesAPowerUpAboveTheSecond()
    {
        Engine.Load("Game");
        var seen = new HashSet<GameObject>(Engine.Objects);
        var spawns = new List<float> { Engine.Time };
        var powerUps = new List<string>();
        // Any object not seen before counts as spawned. Over 100 s each batch must come 1.49 to
        // 2.05 s after the last. A batch holds two platforms at y 7, within 5.5 of centre and at
        // least 5.499 apart, on opposite sides. An optional third item sits at y 8 above the
        // second.
        while (Engine.Time - spawns[0] < 100f)
        {
            Engine.Frame();
            var spawned = Engine.Objects.Where(seen.Add).ToList();
            if (spawned.Count == 0)
                continue;
            Assert.InRange(Engine.Time - spawns.Last(), 1.49f, 2.05f);
            spawns.Add(Engine.Time);
            Assert.InRange(spawned.Count, 2, 3);
            Vector2 first = spawned[0].transform.position, second = spawned[1].transform.position;
            Assert.Equal((7f, 7f), (first.y, second.y));
            Assert.True(Math.Abs(first.x) <= 5.5f && Math.Abs(second.x) <= 5.5f && Math.Abs(second.x - first.x) >= 5.499f);
            Assert.Equal(first.x < 0f, second.x > first.x);
            if (spawned.Count == 3)
            {
                Assert.Equal(new Vector2(second.x, 8f), spawned[2].transform.position);
                powerUps.Add(spawned[2].tag);
            }
        }
        // The start time is the first entry of spawns, so Count-1 is the number of batches.
        // Power-ups must come at least once but not in every batch, and both kinds must appear.
        Assert.InRange(powerUps.Count, 1, spawns.Count - 2);
        Assert.Equal(2, powerUps.Distinct().Count());
    }

    [Fact]
    public void PlatformsAndPowerUpsFallAtTheSpawnerSpeedAndGoAtMinusSix()
    {
        Engine.Load("Game");
        // One 0.02 s run moves each copy down by exactly PlataformSpawner.speed, to four decimals,
        // and both still exist; after the next run both are gone.
        var falling = new[] { Copy(Spawner.Plataforms[0], new Vector2(6f, -5.95f)), Copy(Spawner.PowerUps[0], new Vector2(-6f, -5.95f)) };
        Do("run 0.02");
        Assert.All(falling, f => Assert.Equal(-5.95f - PlataformSpawner.speed, f.transform.position.y, 4));
        Assert.All(falling, f => Assert.Contains(f, Engine.Objects));
        Do("run 0.02");
        Assert.All(falling, f => Assert.DoesNotContain(f, Engine.Objects));
    }
}

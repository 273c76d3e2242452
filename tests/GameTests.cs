/*
 * These xUnit tests drive the game through Program.Run with the same typed commands the example
 * reads, then check object positions, labels, scene names and captured console output. Each test
 * gets a new instance, whose constructor redirects Console to a fresh writer and calls
 * Program.Start to load the Menu scene with no keys held. Helpers find objects by name in
 * Engine.objects, and PlaceEnemy copies the EnemyManager's prefab to put a still enemy at any
 * point. Static flags such as EnemyManager.lost outlive a test, so the test that sets them clears
 * them in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    StringWriter output = new StringWriter();

    public GameTests()
    {
        // Every Console write, Debug.Log included, goes to this test's own writer, since xUnit
        // makes a new instance for each test.
        Console.SetOut(output);
        Program.Start();
    }

    static void Play(string input) => Program.Run(new StringReader(input));

    /// <summary>
    /// Returns the first object with that name, or null.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.Find(g => g.name == name);

    static GameObject[] All(string name) => Engine.objects.Where(g => g.name == name).ToArray();

    // An enemy from the game's own prefab, standing still at (x, y).
    static GameObject PlaceEnemy(float x, float y)
    {
        GameObject prefab = Find("EnemyManager").GetComponent<EnemyManager>().enemy_prefab;
        // The copy joins Engine.objects at once and starts running on the next frame, with its
        // Rigidbody2D velocity still zero.
        return UnityEngine.Object.Instantiate(prefab, new Vector2(x, y), Quaternion.identity);
    }

    static string Label(string name) => Find(name).GetComponent<Text>().text;

    [Fact]
    public void Menu_PlayLoadsGame_QuitLogsAndEnds()
    {
        Play("click Quit\nclick Play");
        // The Quit click's log line comes before the first screen, and the quit flag ends Run, so
        // "click Play" is never read.
        Assert.StartsWith("Quit\n[Menu]", output.ToString());
        Assert.Equal("Menu", Engine.scene);

        // Start reloads the Menu, and Load clears the quit flag, so Run reads input again.
        Program.Start();
        Play("click Play");
        Assert.Equal("Game", Engine.scene);
    }

    [Fact]
    public void Move_FiveUnitsASecond_BothKeysMoveRight()
    {
        Play("click Play\nhold left 50");
        // 50 frames × 0.02 s = 1 s at 5 units a second takes x from 0 to -5.
        Assert.Equal(-5, Find("Player").transform.position.x, 3);
        Play("hold left+right 100");
        // Both keys for 2 s move x from -5 to 5, a net 5 units a second to the right.
        Assert.Equal(5, Find("Player").transform.position.x, 3);
    }

    [Fact]
    public void Weapons_KeysSwitchTheActiveManager()
    {
        Play("click Play");
        GameObject boomerangs = Find("BoomerangManager"), grenades = Find("GrenadeManager");
        Assert.True(boomerangs.activeSelf && !grenades.activeSelf);
        // One frame with key 2 held is enough to switch; key 3 turns both managers off, and key 1
        // brings back the boomerang.
        Play("hold 2 1");
        Assert.True(!boomerangs.activeSelf && grenades.activeSelf);
        Play("hold 3 1");
        Assert.True(!boomerangs.activeSelf && !grenades.activeSelf);
        Play("hold 1 1");
        Assert.True(boomerangs.activeSelf && !grenades.activeSelf);
    }

    [Fact]
    public void BoomerangThrow_FliesItsOrbitAndReturnsBeforeTheNext()
    {
        Play("click Play\nhold space 2");
        GameObject first = Find("Boomerang");
        Assert.Equal(3 * Math.Cos(-1.7), first.transform.position.x, 3);
        Assert.Equal(4 * Math.Sin(-1.7), first.transform.position.y, 3);
        for (int i = 0; i < 120; i++){
            Play("hold space 1");
            // Holding space every frame for 120 frames never shows two boomerangs at once; by the
            // end the first one is gone and a newer one exists.
            Assert.True(All("Boomerang").Length <= 1);
        }
        Assert.DoesNotContain(first, Engine.objects);
        Assert.NotNull(Find("Boomerang"));
    }

    [Fact]
    public void BoomerangThrow_FirstTouchOfTheReturnAreaDoesNotRemoveIt()
    {
        Play("click Play\nhold space 5");
        GameObject boomerang = Find("Boomerang");
        // Below -3.5 the boomerang is inside the return area, which spans -4.5 to -3.5, yet it is
        // still in play 80 frames later.
        Assert.True(boomerang.transform.position.y < -3.5);
        Play("wait 80");
        Assert.Contains(boomerang, Engine.objects);
        Assert.False(Find("BoomerangManager").GetComponent<BoomerangManager>().throwable);
    }

    [Fact]
    public void BoomerangHits_KillOnAFirstHitScores150()
    {
        Play("click Play");
        GameObject enemy = PlaceEnemy(3, 0);
        // The enemy at (3, 0) lies on the thrown boomerang's path.
        Play("hold space 1\nwait 40");
        Assert.DoesNotContain(enemy, Engine.objects);
        Assert.Equal("Score: 150", Label("ScoreManager"));
    }

    [Fact]
    public void BoomerangHits_SecondHitOfOneThrowAdds200()
    {
        Play("click Play");
        PlaceEnemy(3, 0);
        PlaceEnemy(0, 4);
        // Two kills in one throw give 400, more than the 300 of two lone kills at 150 each.
        Play("hold space 1\nwait 60");
        Assert.Equal("Score: 400", Label("ScoreManager"));
    }

    [Fact]
    public void Grenade_PushesEnemiesWithinRadiusThenGoes()
    {
        Play("click Play\nhold 2 1");
        Rigidbody2D near = PlaceEnemy(-2, 1).GetComponent<Rigidbody2D>();
        Rigidbody2D far = PlaceEnemy(-6, 0).GetComponent<Rigidbody2D>();
        Play("hold space 2");
        GameObject grenade = Find("Grenade");
        Play("wait 56");
        // The copy made in the first held frame starts on the next one, so it has risen 0.07 in
        // each of 1 + 56 = 57 frames.
        Assert.Equal(-4 + 57 * 0.07, grenade.transform.position.y, 3);
        Assert.Equal(0, near.velocity.x);
        Play("wait 1");
        // 100 straight away from the grenade, for one frame of 0.02 s.
        double dy = 1 - (-4 + 58 * 0.07), length = Math.Sqrt(4 + dy * dy);
        Assert.Equal(2 * -2 / length, near.velocity.x, 3);
        Assert.Equal(2 * dy / length, near.velocity.y, 3);
        Assert.Equal(0, far.velocity.x);
        Assert.DoesNotContain(grenade, Engine.objects);
        Assert.True(Find("GrenadeManager").GetComponent<GrenadeManager>().throwable);
    }

    [Fact]
    public void Enemies_SpawnAtTheTopAndFall_DifficultyRisesToItsCap()
    {
        Play("click Play\nwait 76");
        Transform spawner = Find("EnemyManager").transform;
        // Spawned enemies are children of the EnemyManager, so GetChild(0) is the first one.
        Vector3 start = spawner.GetChild(0).position;
        Assert.InRange(start.x, -5, 4);
        Assert.Equal(Math.Round(start.x), start.x);
        Assert.Equal(5.5, start.y, 3);
        Play("wait 50");
        // Falling 1 unit in 50 frames (1 s) means a speed of 1 unit a second.
        Assert.Equal(4.5, spawner.GetChild(0).position.y, 3);
        Play("wait 47");
        Assert.Single(All("Enemy"));
        Play("wait 1");
        // After 173 frames there is still one enemy; frame 174 brings the second.
        Assert.Equal(2, All("Enemy").Length);

        Play("wait 326");
        // After 500 frames (10 s) the multiplier has reached 1.1.
        Assert.Contains("difficulty mult: 1.1\n", output.ToString());
        EnemyManager manager = spawner.GetComponent<EnemyManager>();
        manager.difficulty_multiplier = 1.95f;
        manager.difficulty_timer = 0;
        Play("wait 1");
        // One more rise from 1.95 ends at 2, the cap.
        Assert.Equal(2, manager.difficulty_multiplier);
    }

    [Fact]
    public void WallAndHP_EachTouchingEnemyDrainsOneASecond()
    {
        Play("click Play");
        // Both enemies sit at y -5, below the wall's top edge at -4.5, so they touch it.
        GameObject first = PlaceEnemy(0, -5);
        PlaceEnemy(2, -5);
        Play("wait 52");
        // Two enemies × 51 draining frames × 0.02 = 2.04, leaving 97.96; the label shows the whole
        // number 97.
        Assert.Equal(97.96, HPManager.instance.hp, 3);
        Assert.Equal("HP: 97", Label("HPManager"));
        // It dies on the next frame, which still drains for both.
        first.GetComponent<Enemy>().TakeDamage(1);
        Play("wait 51");
        // 97.96 − 2 × 0.02 − 1 × 50 × 0.02 = 96.92.
        Assert.Equal(96.92, HPManager.instance.hp, 3);
    }

    [Fact]
    public void Lose_StopsSpawningAndWeaponsAndShowsThePopup()
    {
        try {
            Play("click Play");
            PlaceEnemy(0, -5);
            // One touching enemy drains 0.02 a frame, so the game is lost within the first frames.
            // Holding 1 for the rest of the 100 frames does not bring the boomerang back, and no
            // new enemy spawns.
            HPManager.instance.hp = 0.01f;
            Play("hold 1 100");
            Assert.True(EnemyManager.lost && WeaponSwitch.lost);
            Assert.False(Find("BoomerangManager").activeSelf || Find("GrenadeManager").activeSelf);
            Assert.Single(All("Enemy"));
            Assert.Equal("You Lose!\nYour score: 0", Find("LoseText").GetComponent<TextMeshProUGUI>().text);
        } finally {
            // These flags are static, so they are cleared even when an assertion fails.
            EnemyManager.lost = WeaponSwitch.lost = false;
        }
    }

    [Fact]
    public void Back_ReturnsToTheMenuAndPlayStartsAFreshGame()
    {
        Play("click Play\nclick Back");
        // Back is on the hidden popup, so this click does nothing.
        Assert.Equal("Game", Engine.scene);
        PlaceEnemy(0, -5);
        HPManager.instance.hp = 0.01f;
        // Two frames are enough to lose and show the popup, so this Back click loads the Menu.
        Play("wait 2\nclick Back");
        Assert.Equal("Menu", Engine.scene);
        Assert.False(EnemyManager.lost || WeaponSwitch.lost);

        Play("click Play\nhold space 80");
        Assert.Equal(100, HPManager.instance.hp);
        Assert.Equal(0, ScoreManager.instance.score);
        Assert.NotNull(Find("Enemy"));
        Assert.NotNull(Find("Boomerang"));
    }
}

/*
 * Plays the game through the example's scene inside the test process, checking what it prints, the
 * shared statics of ALL, TextMenu and Extra, the saved preferences and the objects in the scene.
 * Each test launches with chosen saved preferences and drives the game with the same tap, key and
 * wait commands the example reads. Relaunch puts the static fields back as they were when the
 * class was loaded, then builds the scene and runs one frame. Waits count frames of 1/60 s, so
 * wait 1 runs 60 frames. Taps give y from the bottom of the 1280 x 720 screen while GUI rectangles
 * count it from the top, so a tap at y 230 falls on GUI y 490.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Quaternion = System.Numerics.Quaternion;

/// <summary>What the game does, and the rules it rests on, played through the example's scene.</summary>
public class GameTests
{
    /// <summary>
    /// Collects everything printed since the last Relaunch; Shown returns only what its own Show
    /// call adds.
    /// </summary>
    StringWriter output;
    GameObject camera;
    /// <summary>
    /// Read each time, because every Relaunch builds a new camera.
    /// </summary>
    TextMenu menu => camera.GetComponent<TextMenu>();

    /// <summary>A first launch, with these preferences saved.</summary>
    void Launch(params (string key, int value)[] prefs)
    {
        // Deleting the file first leaves exactly the given keys saved, and GetInt gives 0 for any
        // other key.
        File.Delete(PlayerPrefs.path);
        foreach (var (key, value) in prefs)
            PlayerPrefs.SetInt(key, value);
        Relaunch();
    }

    /// <summary>The static fields of the scripts and the engine as a new process has them, read before any frame runs.</summary>
    static readonly (FieldInfo field, object value)[] initial = new[] { typeof(ALL), typeof(Host) }
        .SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

    /// <summary>A new process: the static fields as they start, with empty collections, the scene built and its first frame run.</summary>
    void Relaunch()
    {
        // A collection other than a string or an array gets a new empty one of its type, because
        // the captured value is the same object earlier tests filled, such as Host.scene,
        // Input.keys or GUI.drawn. An array has no parameterless constructor, so it is put back as
        // captured, as the empty touches array is.
        foreach (var (field, value) in initial)
            field.SetValue(null, value is IEnumerable and not string and not Array ? Activator.CreateInstance(value.GetType()) : value);
        // A new writer for each launch, so assertions on output see only this launch.
        Console.SetOut(output = new StringWriter());
        camera = Scene.Build();
        // This first frame sends Start to every behaviour, so tests begin from the menu as it
        // looks after launch.
        Host.Frame();
    }

    void Do(params string[] commands)
    {
        // Each command must be readable, so a mistyped command fails the test instead of being
        // skipped.
        foreach (var c in commands)
            Assert.True(Scene.Do(c));
    }

    string Shown()
    {
        // Marks where this Show's output begins, so the string returned holds just this screen.
        int start = output.ToString().Length;
        Scene.Show();
        return output.ToString()[start..];
    }

    /// <summary>A bullet from that spawn point, given a second to fly.</summary>
    void Fire(int point)
    {
        // The clone starts at the spawn point's place and turn, and wait 1 gives it 60 frames to
        // fly from z 20.
        UnityEngine.Object.Instantiate(menu.bullet, menu.positions[point].position, menu.positions[point].rotation);
        Do("wait 1");
    }

    /// <summary>
    /// Counts clones only, since the bullet prefab was taken out of the scene when it was built.
    /// </summary>
    int Bullets() => Host.scene.Count(o => o.name == "Bullet(Clone)");

    [Fact]
    public void MenuAtLaunch()
    {
        Launch();
        var screen = Shown();
        // GUIText and GUITexture places are pixels from the bottom-left corner, and no GUI button
        // may be drawn on the menu.
        foreach (var shown in new[] { "text \"TITLE\" at 480 564", "text \"VERSION 1.0\" at 611 530", "text \"START\" at 896 142",
            "text \"QUIT\" at 896 68", "text \"SHOP\" at 58 142", "text \"HIGHSCORE 0\" at 58 68", "texture \"buy\" at 10 443, 267 x 267" })
            Assert.Contains(shown, screen);
        foreach (var hidden in new[] { "COINS", "BACK", "plus", "minusSec", "button" })
            Assert.DoesNotContain(hidden, screen);
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }, new[] { ALL.coins, ALL.levelM, ALL.levelHP, ALL.levelSC, ALL.levelSEC });
        Assert.True(menu.aos.enabled);
        Do("wait 1");
        // After 60 frames the menu decoration has turned about y only, while the spinning one has
        // turned about all three axes.
        var aboutY = Host.scene.Single(o => o.name == "Menu decoration").transform.rotation;
        Assert.True(aboutY.X == 0 && aboutY.Y != 0 && aboutY.Z == 0);
        var spun = Host.scene.Single(o => o.name == "Spinning decoration").transform.rotation;
        Assert.True(spun.X != 0 && spun.Y != 0 && spun.Z != 0);
    }

    [Fact]
    public void AdBanner()
    {
        Launch();
        // Load must print before Show, with the two lines next to each other.
        Assert.Contains("banner loaded\nbanner shown", output.ToString());
    }

    [Fact]
    public void StartRun()
    {
        Launch(("LevelM", 2), ("LevelHP", 1), ("LevelSEC", 3));
        Do("key A");
        Assert.True(TextMenu.started);
        Assert.Equal((3, 3, 6), (ALL.score, ALL.multiplier, ALL.HP));
        Assert.Equal(17, Extra.timer, 1);
        Assert.Contains("animation AnimForCamera", output.ToString());
        var screen = Shown();
        foreach (var shown in new[] { "box \"3\" at 20 655", "box \"X3\" at 20 621", "box \"6\" at 1132 20", "button \"|| ||\" at 1209 649" })
            Assert.Contains(shown, screen);
        // Once the run has started, no GUIText is on screen and the buy picture is gone.
        Assert.DoesNotContain("text \"", screen);
        Assert.DoesNotContain("texture \"buy\"", screen);

        Launch();
        // A tap at 1000 180 lands on the START text placed at 896 142, since touches and GUI
        // elements both count y from the bottom.
        Do("tap 1000 180");
        Assert.True(TextMenu.started);
    }

    [Fact]
    public void BulletsAndScore()
    {
        Launch(("LevelSC", 2));
        Do("key A", "wait 1");
        int score = ALL.score;
        Do("wait 0.5");
        // wait 0.5 is 30 frames, so with LevelSC 2 the score is expected to grow by 3 each frame.
        Assert.Equal(score + 30 * 3, ALL.score);
        Do("wait 0.4");
        // A further 0.9 s brings no bullet, and a tenth of a second later one has appeared at a
        // spawn point's x and y.
        Assert.Equal(0, Bullets());
        Do("wait 0.1");
        var bullet = Host.scene.Single(o => o.name == "Bullet(Clone)").transform;
        Assert.Contains(menu.positions, p => p.position.x == bullet.position.x && p.position.y == bullet.position.y);
        float z = bullet.position.z;
        // One frame's step is expected to match the 0.5 of the lowest tier in BulletSpeedTiers.
        Host.Frame();
        Assert.Equal(z - 0.5f, bullet.position.z, 3);
    }

    [Fact]
    public void Hits()
    {
        Launch();
        // Spawn points 0 and 1 lie at x 0, in line with the player, and the rest at x 10, in line
        // with the score target.
        Fire(0);
        Assert.Equal(4, ALL.HP);
        Assert.Contains("sound Crash\nparticles Crash particles", output.ToString());
        // A bullet (box 1) first overlaps the player (box 2 about z 0) once 2|z| < 3, so the crash
        // particles are expected where the two meet, between z 1 and 2.
        Assert.InRange(Host.scene.Single(o => o.name == "Crash particles").transform.position.z, 1, 2);
        Fire(2);
        Assert.Equal(100, ALL.score);
        Assert.Contains("particles Score particles", output.ToString());
        // At x 20 the bullet misses the player (x 0) and the score target (x 10) but lies inside
        // the wall's 100-wide box, so it should reach only the wall and change nothing.
        UnityEngine.Object.Instantiate(menu.bullet, new Vector3(20, 0, 0), Quaternion.Identity);
        Do("wait 1");
        Assert.Equal(0, Bullets());
        Assert.Equal((4, 100), (ALL.HP, ALL.score));
        // With another bullet still in flight, each hit counts all the same.
        UnityEngine.Object.Instantiate(menu.bullet, new Vector3(20, 0, 200), Quaternion.Identity);
        Fire(0);
        Fire(2);
        UnityEngine.Object.Instantiate(menu.bullet, new Vector3(20, 0, 0), Quaternion.Identity);
        Do("wait 1");
        // The bullet from z 200 is the one still in flight after the others have reached the
        // player, the score target and the wall.
        Assert.Equal((3, 200, 1), (ALL.HP, ALL.score, Bullets()));
    }

    [Fact]
    public void PowerUps()
    {
        Launch();
        Do("key A", "wait 1");
        ALL.HP = 1000;
        var announced = GUI.drawn.Single(d => d.text.StartsWith("THIS POWERUP")).text;
        Assert.EndsWith("IN : 19 sec.", announced);
        // The prefab's clone name is worked out from the power-up the announcement names.
        var name = announced.Contains("X2") ? "X2" : announced.Contains("MULTIPLIER") ? "+X" : announced.Contains("SCORE") ? "+Score" : "+HP";
        // The drop must not come within 18.7 s, but must come in the tenth of a second after.
        Do("wait 18.7");
        Assert.DoesNotContain(Host.scene, o => o.name.EndsWith("(Clone)") && o.tag == "PowerUp");
        Do("wait 0.1");
        Assert.Single(Host.scene, o => o.name == name + "(Clone)");
        // Within a second the power-up is gone and the player's particles turn on. The next
        // announcement again reads 19 s, and a second later the particles turn off.
        Do("wait 1");
        Assert.DoesNotContain(Host.scene, o => o.name == name + "(Clone)");
        Assert.Contains("particles on Power-up particles", output.ToString());
        Assert.EndsWith("IN : 19 sec.", GUI.drawn.Single(d => d.text.StartsWith("THIS POWERUP")).text);
        Do("wait 1");
        Assert.Contains("particles off Power-up particles", output.ToString());
    }

    [Fact]
    public void Pause()
    {
        Launch();
        // tap 1230 670 is GUI y 50 from the top, on the pause button shown at 1209 649 from the
        // bottom.
        Do("key A", "wait 1.5", "tap 1230 670");
        Assert.True(TextMenu.paused);
        // With timeScale 0, Host.Frame gives each frame deltaTime 0, so Time.time stops.
        Assert.Equal(0, Time.timeScale);
        var screen = Shown();
        foreach (var shown in new[] { "texture \"fon\" at -640 -360", "\"RESUME\"", "\"RESTART\"", "\"BACK TO MENU\"", "\"QUIT\"" })
            Assert.Contains(shown, screen);
        // On the pause menu, 1000 500 is GUI y 220 and is expected to resume; 1000 270 is GUI y
        // 450 and quits.
        Do("tap 1000 500");
        Assert.False(TextMenu.paused);
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("fon", Shown());
        Do("tap 1230 670", "tap 1000 270");
        Assert.True(Host.quit);
    }

    [Fact]
    public void Shop()
    {
        Launch(("Coins", 1000));
        // tap 100 180 hits the SHOP text placed at 58 142.
        Do("tap 100 180");
        var screen = Shown();
        foreach (var shown in new[] { "text \" COINS : 1000\"", "texture \"plusM\"", "texture \"plusHP\"", "texture \"plusScore\"", "texture \"minusSec\"",
            "button \"BUY (COST 150)\"", "button \"BUY (COST 800)\"", "button \"BUY (COST 200)\"", "button \"BUY (COST 250)\"" })
            Assert.Contains(shown, screen);
        // tap 200 230 (GUI y 490) buys the first column's item for 150, leaving 850 of the 1000
        // coins.
        Do("tap 200 230");
        Assert.Equal((850, 1), (ALL.coins, ALL.levelM));
        Do("wait 1", "tap 100 630");
        Assert.Contains("text \"START\"", Shown());
        // Key Q opens the shop, as in ShopPricesCapsAndCoins, so key P must close it again for the
        // menu to show with no BUY button.
        Do("wait 1", "key Q", "key P");
        screen = Shown();
        Assert.Contains("text \"START\"", screen);
        Assert.DoesNotContain("BUY", screen);
    }

    [Fact]
    public void EndOfRun()
    {
        Launch(("Coins", 5));
        Do("key A", "wait 1.5");
        ALL.HP = 1;
        Fire(0);
        Assert.False(TextMenu.started);
        int best = PlayerPrefs.GetInt("HighScore");
        Assert.InRange(best, 90, 200);
        // The coins earned are added to the 5 saved and survive a relaunch, as the high score
        // does.
        Assert.Equal(15, ALL.coins);
        Assert.Contains("animation AnForC", output.ToString());
        Assert.Contains($"text \"HIGHSCORE {best}\"", Shown());
        Relaunch();
        Assert.Equal(15, ALL.coins);
        Assert.Contains($"text \"HIGHSCORE {best}\"", Shown());
    }

    [Fact]
    public void StoreAndQuit()
    {
        Launch();
        // tap 100 600 (GUI y 120) opens the store page without quitting, and tap 950 100 then
        // quits.
        Do("tap 100 600");
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.dodgegame.pv", output.ToString());
        Assert.False(Host.quit);
        Do("tap 950 100");
        Assert.True(Host.quit);
    }

    [Fact]
    public void ShopPricesCapsAndCoins()
    {
        Launch(("Coins", 149));
        // 149 coins is one short of the first price of 150, so nothing is bought or saved.
        Do("key Q", "tap 200 230");
        Assert.Equal((149, 0, 0), (ALL.coins, ALL.levelM, PlayerPrefs.GetInt("LevelM")));

        Launch(("Coins", 10000));
        Do("key Q");
        // Taps the same button five times and reads its label after each tap, finding it by
        // turning the tap's y of 230 into GUI y 490.
        string[] Column(float x) => Enumerable.Range(0, 5).Select(_ =>
        {
            Do($"tap {x} 230");
            return GUI.drawn.Single(d => d.rect.Contains(new Vector2(x, Screen.height - 230))).text;
        }).ToArray();
        // Each level costs one more multiple of the first price until the cap: 150+300+450+600 =
        // 1500, then 800, 200+400+600 = 1200 and 250+500+750 = 1500, so 5000 of the 10000 coins
        // are spent.
        Assert.Equal(new[] { "BUY (COST 150)", "BUY (COST 300)", "BUY (COST 450)", "BUY (COST 600)", "UPGRADED!" }, Column(200));
        Assert.Equal(new[] { "BUY (COST 800)", "UPGRADED!", "UPGRADED!", "UPGRADED!", "UPGRADED!" }, Column(500));
        Assert.Equal(new[] { "BUY (COST 200)", "BUY (COST 400)", "BUY (COST 600)", "UPGRADED!", "UPGRADED!" }, Column(800));
        Assert.Equal(new[] { "BUY (COST 250)", "BUY (COST 500)", "BUY (COST 750)", "UPGRADED!", "UPGRADED!" }, Column(1100));
        Assert.Equal(5000, ALL.coins);
        Assert.Equal(new[] { 5000, 4, 1, 3, 3 }, new[] { "Coins", "LevelM", "LevelHP", "LevelSC", "LevelSEC" }.Select(PlayerPrefs.GetInt));
    }

    [Fact]
    public void HighScoreKeptUnlessBeatenAndCoinsInWholeThousands()
    {
        Launch(("HighScore", 1000000), ("LevelM", 3));
        Do("key A", "wait 1.5");
        // A score of 25300 is below the saved 1000000, so the high score stays; its 25 whole
        // thousands are the 25 in the 65 coins expected.
        ALL.score = 25300;
        ALL.HP = 1;
        Fire(0);
        Assert.Equal(1000000, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(4 * 10 + 25, ALL.coins);
        Assert.Contains("text \"HIGHSCORE 1000000\"", Shown());
        Relaunch();
        Assert.Equal(65, ALL.coins);
    }

    [Fact]
    public void PowerUpsByNameAndMultiplierCap()
    {
        Launch();
        var extra = camera.GetComponent<Extra>();
        void Drop(int i)
        {
            // Clones a power-up at the drop point and gives it a second to reach the player.
            UnityEngine.Object.Instantiate(extra.ex[i], extra.tr.position, extra.tr.rotation);
            Do("wait 1");
        }
        Drop(0);
        Assert.Equal(2, ALL.multiplier);
        Drop(1);
        Assert.Equal(3, ALL.multiplier);
        Drop(2);
        Assert.Equal(3000, ALL.score);
        Drop(3);
        Assert.Equal(6, ALL.HP);
        // Doubling 40 would give 80, but the multiplier is expected to stop at 50.
        ALL.multiplier = 40;
        Drop(0);
        Assert.Equal(50, ALL.multiplier);
    }

    [Fact]
    public void BulletSpeedTiers()
    {
        Launch();
        foreach (var (multiplier, speed) in new[] { (1, 0.5f), (10, 0.7f), (21, 1f), (31, 1.2f) })
        {
            ALL.multiplier = multiplier;
            // At x 20 the bullet stays clear of the player and the score target. The first frame
            // runs its Start, and the step measured is the next frame's.
            var bullet = UnityEngine.Object.Instantiate(menu.bullet, new Vector3(20, 0, 20), Quaternion.Identity).transform;
            Host.Frame();
            float z = bullet.position.z;
            Host.Frame();
            Assert.Equal(speed, z - bullet.position.z, 3);
        }
    }

    [Fact]
    public void PauseStopsTheRunRestartResetsItBackToMenuGivesNoReward()
    {
        Launch(("LevelM", 1));
        // A bullet is in flight when pause is tapped 2.2 s into the run.
        Do("key A", "wait 2.2", "tap 1230 670");
        var (score, timer, bullet) = (ALL.score, Extra.timer, Host.scene.Single(o => o.name == "Bullet(Clone)").transform.position.z);
        // Frames keep running while paused, but with deltaTime 0 the score, the timer and the
        // bullet stay where they were.
        Do("wait 3");
        Assert.Equal((score, timer, bullet), (ALL.score, Extra.timer, Host.scene.Single(o => o.name == "Bullet(Clone)").transform.position.z));
        ALL.multiplier = 7;
        ALL.HP = 2;
        var extra = camera.GetComponent<Extra>();
        void InFlight()
        {
            // At y 1000 and z 1000 these clones overlap no collider, so only a restart or a return
            // to the menu can remove them.
            foreach (var o in new[] { menu.bullet, extra.ex[0], extra.ex[1] })
                UnityEngine.Object.Instantiate(o, new Vector3(50, 1000, 1000), Quaternion.Identity);
        }
        InFlight();
        // tap 1000 420 (GUI y 300) restarts, and the run's values go back to those of a new run
        // with LevelM 1.
        Do("tap 1000 420");
        Assert.False(TextMenu.paused);
        Assert.Equal((0, 2, 5, 20f, 1f), (ALL.score, ALL.multiplier, ALL.HP, Extra.timer, Time.timeScale));
        Assert.Equal(0, Bullets());
        Assert.DoesNotContain(Host.scene, o => o.tag == "PowerUp");
        Do("wait 1.9");
        Assert.Equal(0, Bullets());
        Do("tap 1230 670");
        InFlight();
        InFlight();
        // tap 1000 350 (GUI y 370) goes back to the menu, removing both batches of clones and
        // giving no coins or high score.
        Do("tap 1000 350", "wait 0.1");
        Assert.False(TextMenu.started);
        Assert.Equal(0, Bullets());
        Assert.DoesNotContain(Host.scene, o => o.tag == "PowerUp");
        Assert.Equal((0, 0), (ALL.coins, PlayerPrefs.GetInt("HighScore")));
        Assert.Contains("text \"START\"", Shown());
    }
}

/*
 * Drives the game through its host and checks what each job does. Open resets PlayerPrefs, the
 * Host quit flag, the clock and the object list, and points Console output at a fresh log before
 * it loads a scene. Type then sends semicolon-separated touch, wait, key, click and show commands
 * to Game.Run. Spawn and Hit add objects directly, and a wait of 0.02 s advances one frame. The
 * log, PlayerPrefs, Time and Host are static and shared by every test, so the assembly attribute
 * turns off parallel runs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of shared/jobs.md, each through the start's own scenes and typed commands.
/// Screen point (400 + 48 x, 240 + 48 y) touches world point (x, y).</summary>
public class JobTests
{
    /// <summary>
    /// Open replaces this for each test, so assertions on it see only the output since the latest
    /// Open.
    /// </summary>
    static StringWriter log;

    static void Open(string scene, string seviye = null)
    {
        // Clearing first means Score, Seviye and the high score start empty unless the test sets
        // them.
        PlayerPrefs.DeleteAll();
        if (seviye != null)
        {
            PlayerPrefs.SetString("Seviye", seviye);
        }
        Host.quit = false;
        Time.time = 0;
        Host.Objects.Clear(); // the last test's scene goes without messages, so its logs stay out of this one
        // This is set before Game.Open, so messages printed while the scene starts land in this
        // test's log. BannerIsRequestedAndDestroyedInTheGame checks those messages.
        Console.SetOut(log = new StringWriter());
        Game.Open(scene);
    }

    /// <summary>
    /// Newlines are the command separator, so "touch 400 288 Began;wait 0.02" runs as two commands
    /// in order.
    /// </summary>
    static void Type(string commands) => Game.Run(new StringReader(commands.Replace(';', '\n')));

    static GameObject Find(string name) => GameObject.Find(name);

    /// <summary>
    /// This counts every live object with that exact name, while Find returns only one.
    /// </summary>
    static int Count(string name) => Host.Objects.Count(o => o.name == name);

    static GameObject Spawn(GameObject prefab, float x, float y)
    {
        GameObject copy = (GameObject)UnityEngine.Object.Instantiate(prefab);
        copy.transform.position = new Vector3(x, y, 0);
        return copy;
    }

    static SpawnerScript Spawner => Find("Spawner").GetComponent<SpawnerScript>();

    /// <summary>A shot of the given side at that place, then one frame.</summary>
    static void Hit(Vector3 place, bool enemyShot)
    {
        // The player's prefab serves both sides. A shot flagged as an enemy shot is therefore
        // still named playerShot(Clone).
        Transform shot = (Transform)UnityEngine.Object.Instantiate(Find("Player").GetComponent<WeaponScript>().shotPrefab);
        shot.position = place;
        shot.GetComponent<ShotScript>().isEnemyShot = enemyShot;
        Type("wait 0.02");
    }

    [Fact]
    public void MenuButtonsShrinkActAndRestore()
    {
        // Screen (400, 288) maps to world (0, 1), where the basla button sits.
        Open("menu");
        Transform basla = Find("basla").transform;
        // Began and Stationary on the button shrink it to 0.9, and Canceled restores it without
        // acting.
        Type("touch 400 288 Began;touch 400 288 Stationary");
        Assert.Equal(0.9f, basla.localScale.x, 3);
        Type("touch 400 288 Canceled");
        Assert.Equal(1f, basla.localScale.x, 3);
        // Screen (10, 10) maps to world (-8.125, -4.79), away from the button. Its Ended neither
        // scales nor loads anything.
        Type("touch 10 10 Began;touch 10 10 Ended;wait 0.02");
        Assert.Equal(1f, basla.localScale.x, 3);
        Assert.Equal("menu", Application.loadedLevelName);
        // Ended on the button restores the scale at once, but the scene changes only after the
        // next frame.
        Type("touch 400 288 Began;touch 400 288 Ended");
        Assert.Equal(1f, basla.localScale.x, 3);
        Type("wait 0.02");
        Assert.Equal("select", Application.loadedLevelName);

        Open("gameScore");
        // Screen (400, 240) maps to world (0, 0).
        Type("touch 400 240 Ended;wait 0.02");
        Assert.Equal("sahne", Application.loadedLevelName);
        Open("gameScore");
        // Screen (400, 144) maps to world (0, -2). The show command printed no scene listing after
        // this touch set quit.
        Type("touch 400 144 Ended;show");
        Assert.True(Host.quit);
        Assert.DoesNotContain("scene", log.ToString());
    }

    [Fact]
    public void TalkingButtonLogsInsteadOfActing()
    {
        Open("test");
        // A Moved touch with a delta of (0, 5) and a Canceled touch both fall between Began and
        // Ended. The button should only log the messages it gets and must not load a scene.
        Type("touch 400 240 Began;touch 400 240 Moved 0 5;touch 400 240 Canceled;touch 400 240 Ended;wait 0.02");
        Assert.Contains("OnTouchBegan talk basla", log.ToString());
        Assert.Contains("NewHampshire talk basla", log.ToString());
        Assert.DoesNotContain("has no receiver", log.ToString());
        Assert.Equal("test", Application.loadedLevelName);
    }

    [Theory]
    [InlineData("kolay", 336, 6, 0.4f, 4f, 2.5f)]
    [InlineData("orta", 240, 7, 0.3f, 3f, 2f)]
    [InlineData("zor", 144, 8, 0.4f, 2f, 2f)]
    [InlineData("", 0, 10, 0.25f, 0.25f, 2f)]
    public void DifficultySetsSpeedsRatesAndInterval(string seviye, int buttonY, float speed, float playerRate, float bossRate, float interval)
    {
        // Buttons at screen y 336, 240 and 144 map to world y 2, 0 and -2 and pick kolay, orta and
        // zor. The empty row opens sahne with no stored level, so GetString returns "".
        if (buttonY > 0)
        {
            Open("select");
            Type("touch 400 " + buttonY + " Ended;wait 0.02");
        }
        else
        {
            Open("sahne");
        }
        Assert.Equal(seviye, PlayerPrefs.GetString("Seviye"));
        // Opening sahne directly is expected to hold one kolayEnemy clone at start, while going
        // through select is expected to hold none.
        Assert.Equal(buttonY > 0 ? 0 : 1, Count("kolayEnemy(Clone)"));
        Assert.Equal(interval, Spawner.secondsBetweenSpawn);
        Assert.Equal(playerRate, Find("Player").GetComponent<WeaponScript>().shootingRate);
        Assert.Equal(10f, Find("Ads").GetComponent<FullAdmobAdsScript>().spawnTime);
        GameObject boss = Spawn(Spawner.spawnerTrafoObject, 0, 0);
        GameObject enemy = Spawn(Spawner.spawnerOrtaObject, 0, 0);
        // Two frames pass so the copies run before their shooting rates and speed are read.
        Type("wait 0.04");
        Assert.Equal(bossRate, boss.GetComponent<WeaponScript>().shootingRate);
        Assert.Equal(2f, enemy.GetComponent<WeaponScript>().shootingRate);
        Assert.Equal(speed, enemy.GetComponent<MoveScript>().speed.x);
    }

    [Fact]
    public void VerticalDragMovesAndFiresWithinTheView()
    {
        Open("sahne", "kolay");
        Transform ship = Find("Player").transform;
        // A drag delta of (30, 50) moves the ship only vertically. x stays at -6 and the drag
        // fires one shot.
        Type("touch 100 100 Moved 30 50");
        Assert.Equal(1.1f, ship.position.y, 3);
        Assert.Equal(-6f, ship.position.x, 3);
        Assert.Equal(1, Count("playerShot(Clone)"));
        // A huge delta is clamped to 5 units above the camera.
        Type("touch 100 100 Began 0 100000");
        Assert.Equal(Camera.main.transform.position.y + 5, ship.position.y, 3);
        // The ship is forced to x -20, and the next frame clamps it to 6.667 left of the camera.
        ship.position = new Vector3(-20, 0, 0);
        Type("wait 0.02");
        Assert.Equal(Camera.main.transform.position.x - 6.667f, ship.position.x, 2);
        Assert.Equal(new Vector3(-6, 0, 0), ship.GetComponent<MoveTouch>().stPos);
    }

    [Fact]
    public void ShotsRespectTheRateFlyAndExpire()
    {
        Open("sahne", "kolay");
        // With the kolay player rate of 0.4 s, the second Moved and the one after 0.3 s both fall
        // inside the cooldown of the first shot.
        Type("touch 100 100 Moved;touch 100 100 Moved;wait 0.3;touch 100 100 Moved");
        Assert.Equal(1, Count("playerShot(Clone)"));
        // A further 0.1 s brings the elapsed time to at least 0.4 s, so this Moved fires the
        // second shot.
        Type("wait 0.1;touch 100 100 Moved;wait 0.1");
        Assert.Equal(2, Count("playerShot(Clone)"));
        GameObject shot = Find("playerShot(Clone)");
        Assert.Equal(new Vector2(6, 0), shot.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(-6f, shot.transform.position.z);
        Assert.True(shot.transform.position.x > -6);
        // Twenty seconds is long enough for both shots to expire or leave.
        Type("wait 20");
        Assert.Equal(0, Count("playerShot(Clone)"));
    }

    [Fact]
    public void SpawnerSpawnsCreatesTheBossOnceAndGoesBack()
    {
        Open("sahne", "zor");
        // The zor interval is 2 s, so there is no enemy at 1.9 s and one at 2.1 s.
        Type("wait 1.9");
        Assert.Equal(0, Count("zorEnemy(Clone)"));
        Type("wait 0.2");
        Assert.Equal(1, Count("zorEnemy(Clone)"));
        // At a Score of 31 no boss appears within 3 s. Dropping it to 30 creates the boss at (8,
        // 0, 0) within two frames, and a further second still shows a single boss.
        PlayerPrefs.SetInt("Score", 31);
        Type("wait 3");
        Assert.Equal(0, Count("poulpiTrafoOdasi(Clone)"));
        Assert.Equal(0, Count("zorEnemy(Clone)"));
        PlayerPrefs.SetInt("Score", 30);
        Type("wait 0.04");
        Assert.Equal(new Vector3(8, 0, 0), Find("poulpiTrafoOdasi(Clone)").transform.position);
        Type("wait 1");
        Assert.Equal(1, Count("poulpiTrafoOdasi(Clone)"));
        Type("key Escape;wait 0.02");
        Assert.Equal("select", Application.loadedLevelName);
    }

    [Fact]
    public void EnemyIsPlacedInertThenMovesAndFires()
    {
        Open("sahne", "kolay");
        // 3.2 s passes the 2.5 s kolay interval, so the spawner has made its own kolayEnemy by
        // now.
        Type("wait 3.2");
        // Wherever the copy is spawned, within one frame it ends up at (-3.67, 5, 0). The shot
        // placed there hits it and turns it away from white, and by the next frame it has left
        // Host.Objects.
        GameObject enemy = Spawn(Spawner.spawnerKolayObject, -20, 20);
        Hit(new Vector3(-3.67f, 5, 0), false);
        Assert.NotEqual(new Color(1, 1, 1).ToString(), enemy.GetComponent<SpriteRenderer>().color.ToString());
        Assert.Equal("(-3.67, 5, 0)", enemy.transform.position.ToString());
        Type("wait 0.02");
        Assert.DoesNotContain(enemy, Host.Objects);
        GameObject spawned = Find("kolayEnemy(Clone)");
        Assert.Equal(new Vector2(-6, 0), spawned.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(new Vector2(-6, 0), Find("enemyShot(Clone)").GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void KilledEnemyScoresAndExplodes()
    {
        Open("sahne", "kolay");
        // A kill adds 1 to Score, shows "1" in the counter, and removes both the enemy and the
        // shot. The explosion lasts less than 0.2 s.
        GameObject enemy = Spawn(Spawner.spawnerKolayObject, 0, 0);
        Type("wait 0.04");
        Hit(enemy.transform.position, false);
        Assert.Equal(1, PlayerPrefs.GetInt("Score"));
        Assert.Equal("1", Find("P_EnemyCount").GetComponent<TextMesh>().text);
        Assert.Null(Find("kolayEnemy(Clone)"));
        Assert.Null(Find("playerShot(Clone)"));
        Assert.Equal(1, Count("explosion(Clone)"));
        Type("wait 0.2");
        Assert.Equal(0, Count("explosion(Clone)"));
    }

    [Fact]
    public void OnlyTheOtherSidesShotsHurt()
    {
        Open("sahne", "kolay");
        GameObject ship = Find("Player");
        HealthScript health = ship.GetComponent<HealthScript>();
        // A player-side shot leaves hp at 40 and stays alive.
        Hit(ship.transform.position, false);
        Assert.Equal(40, health.hp);
        Assert.Equal(1, Count("playerShot(Clone)"));
        // An enemy-side shot takes 5 hp, giving 35 and the health75 sprite. The playerShot count
        // stays 1 because this second shot is consumed.
        Hit(ship.transform.position, true);
        Assert.Equal(35, health.hp);
        Assert.Equal("health75", health.healthObject.sprite.name);
        Assert.Equal(1, Count("playerShot(Clone)"));
    }

    [Theory]
    [InlineData("Player")]
    [InlineData("poulpiTrafoOdasi")]
    public void ShipOrBossAtZeroExplodesThenLoadsTheScore(string name)
    {
        Open("sahne", "kolay");
        GameObject target = name == "Player" ? Find(name) : Spawn(Spawner.spawnerTrafoObject, 0, 0);
        Type("wait 0.04");
        HealthScript health = target.GetComponent<HealthScript>();
        // Eight hits of 5 take hp from 40 to 0. The sprite steps down at 35, 25, 15 and 5 to 0.
        string[] sprites = { "health75", "health75", "health75", "health50", "health50", "health25", "health25", "health0" };
        int score = 0;
        foreach (string sprite in sprites)
        {
            health.Damage(5);
            Assert.Equal(sprite, health.healthObject.sprite.name);
            int added = PlayerPrefs.GetInt("Score") - score;
            // Each hit on the boss adds 1 to 3 points, while hits on the ship add none.
            Assert.InRange(added, name == "Player" ? 0 : 1, name == "Player" ? 0 : 3);
            score += added;
        }
        Type("wait 0.02");
        Assert.Null(Find(target.name));
        Assert.Equal(1, Count(name == "Player" ? "shipExplosion(Clone)" : "explosion(Clone)"));
        // The score scene loads between 1.12 s and 1.24 s after the death frame.
        Type("wait 1.1");
        Assert.Equal("sahne", Application.loadedLevelName);
        Type("wait 0.12");
        Assert.Equal("gameScore", Application.loadedLevelName);
    }

    [Fact]
    public void ScoreScreenKeepsTheHighestScore()
    {
        Open("gameScore");
        Assert.Equal("Skor : 0", Find("Skor").GetComponent<TextMesh>().text);
        Assert.Equal("Yuksek Skor : 0", Find("YuksekSkor").GetComponent<TextMesh>().text);
        // Each pair is a Score and the expected high score. A lower Score, such as 5 after 7,
        // keeps 7.
        foreach (var (score, high) in new[] { (7, 7), (5, 7), (7, 7), (9, 9) })
        {
            PlayerPrefs.SetInt("Score", score);
            Application.LoadLevel("gameScore");
            Type("wait 0.02");
            Assert.Equal("Skor : " + score, Find("Skor").GetComponent<TextMesh>().text);
            Assert.Equal("Yuksek Skor : " + high, Find("YuksekSkor").GetComponent<TextMesh>().text);
        }
        // Leaving by the center button resets Score to 0.
        Type("touch 400 240 Ended;wait 0.02");
        Assert.Equal(0, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void OutOfViewObjectsAreDestroyedAndTheBossEndsTheGame()
    {
        Open("sahne", "kolay");
        GameObject enemy = Spawn(Spawner.spawnerKolayObject, 0, 0);
        GameObject boss = Spawn(Spawner.spawnerTrafoObject, 0, 3);
        Type("wait 0.04");
        // At x -10.5 an object is out of view. The enemy is removed and the scene stays.
        enemy.transform.position = new Vector3(-10.5f, 0, 0);
        Type("wait 0.02");
        Assert.Null(Find("kolayEnemy(Clone)"));
        Assert.Equal("sahne", Application.loadedLevelName);
        // The boss leaving view is removed, and on the following frame the score scene loads.
        boss.transform.position = new Vector3(-10.5f, 3, 0);
        Type("wait 0.02");
        Assert.Null(Find("poulpiTrafoOdasi(Clone)"));
        Type("wait 0.02");
        Assert.Equal("gameScore", Application.loadedLevelName);
    }

    [Fact]
    public void HudIsPinnedToTheView()
    {
        Open("select");
        // Both HUDs are expected 4 above the camera center and at z -6. The select HUD is 6.667 to
        // the right of a camera at x 0, and P_EnemyCount is 7.5 to the right of the current
        // camera.
        Assert.Equal(new Vector3(6.667f, 4, -6).ToString(), Find("HUD").transform.position.ToString());
        Open("sahne");
        Vector3 view = Camera.main.transform.position;
        Assert.Equal(new Vector3(view.x + 7.5f, view.y + 4, -6).ToString(), Find("P_EnemyCount").transform.position.ToString());
    }

    [Fact]
    public void CameraShakesAndReturnsToRest()
    {
        Open("sahne");
        Transform view = Camera.main.transform;
        // The camera starts away from rest, sits at (0, 0, -10) with no rotation at 3.1 s, and is
        // moving again by 5.1 s.
        Assert.NotEqual("(0, 0, -10)", view.position.ToString());
        Type("wait 3.1");
        Assert.Equal(new Vector3(0, 0, -10), view.position);
        Assert.Equal(Quaternion.identity, view.localRotation);
        Type("wait 2");
        Assert.NotEqual(new Vector3(0, 0, -10), view.position);
    }

    [Fact]
    public void TestSweeperMovesWithinItsDistance()
    {
        Open("test");
        SpawnerTestScript sweep = Find("sweeper").GetComponent<SpawnerTestScript>();
        Assert.Contains(sweep.moveSpeed, new[] { 1f, 2f });
        Assert.Contains(sweep.moveDistance, new[] { 2f, 3f, 4f });
        Type("wait 0.5");
        float y = sweep.transform.position.y;
        // y is PingPong of the previous frame's time times the speed, shifted down by half the
        // distance. For example, speed 2 and distance 4 at Time 0.5 give PingPong(0.96, 4) - 2 =
        // -1.04.
        Assert.Equal(Mathf.PingPong((Time.time - 0.02f) * sweep.moveSpeed, sweep.moveDistance) - sweep.moveDistance / 2, y, 3);
        // The copy set to z 3 keeps that z across frames.
        GameObject deep = (GameObject)UnityEngine.Object.Instantiate(sweep.gameObject);
        deep.transform.position = new Vector3(0, 0, 3);
        Type("wait 0.04");
        Assert.Equal(3f, deep.transform.position.z);
    }

    [Fact]
    public void BannerIsRequestedAndDestroyedInTheGame()
    {
        Open("menu");
        Assert.Contains("Ad: banner YOUR_ADMOB_AD_UNIT_ID created at Bottom\nAd: banner loaded", log.ToString());
        Assert.DoesNotContain("destroyed", log.ToString());
        // Pressing basla leads to one destroyed banner. Then the kolay button (screen y 336, world
        // y 2) brings the total to three within a second.
        Type("touch 400 288 Ended;wait 0.04");
        Assert.Single(log.ToString().Split('\n'), line => line == "Ad: banner destroyed");
        Type("touch 400 336 Ended;wait 1");
        Assert.Equal(3, log.ToString().Split('\n').Count(line => line == "Ad: banner destroyed"));
    }

    [Fact]
    public void InterstitialIsShownEveryTenSecondsAndRequestedAgain()
    {
        Open("sahne");
        Assert.Contains("Ad: interstitial loaded", log.ToString());
        // The ad's 10 s spawnTime passes between 9.9 s and 10.1 s. The log then ends with shown,
        // closed and a fresh load.
        Type("wait 9.9");
        Assert.DoesNotContain("shown", log.ToString());
        Type("wait 0.2");
        Assert.EndsWith("Ad: interstitial shown\nAd: interstitial closed\nAd: interstitial loaded\n", log.ToString());
        Type("key Escape;wait 0.04");
        Assert.Contains("Ad: interstitial destroyed", log.ToString());
    }

    [Fact]
    public void WeatherButtonsToggleRainAndSnow()
    {
        Open("sahne");
        // Clicking at (20, 20) toggles rain on. The button labels then read the next action for
        // each effect.
        Type("click 20 20;wait 0.02");
        Assert.True(Find("rain").renderer.enabled);
        Assert.False(Find("snow").renderer.enabled);
        Assert.Equal(new[] { "Turn Off Rain", "Turn On Snow" }, GUI.drawn);
        // Clicking (20, 60) turns snow on, and clicking (20, 20) again turns rain off.
        Type("click 20 60;click 20 20;wait 0.02");
        Assert.False(Find("rain").renderer.enabled);
        Assert.True(Find("snow").renderer.enabled);
    }

    [Fact]
    public void ObjectScrollsAndJumpsBack()
    {
        Open("sahne");
        objectScrolling hills = Find("hills").GetComponent<objectScrolling>();
        Type("wait 1");
        // The hills drift about 1 unit per second to the left.
        Assert.Equal(-1f, hills.transform.position.x, 1);
        // At -19.99 the hills pass their limit within one frame and jump to x 20. With isVertical
        // set, two frames move them 0.04 down and leave x alone.
        hills.transform.position = new Vector3(-19.99f, 0, 0);
        Type("wait 0.02");
        Assert.Equal(20f, hills.transform.position.x);
        hills.isVertical = true;
        Type("wait 0.04");
        Assert.Equal(new Vector3(20, -0.04f, 0).ToString(), hills.transform.position.ToString());
    }

    [Fact]
    public void TextureOffsetFollowsTime()
    {
        Open("sahne");
        Material sky = Find("sky").renderer.material;
        Type("wait 1");
        // The offset is -20 times Time.time along the chosen axis. At 1 s it is x -20, and at 2 s
        // after switching it is y -40 with x back at 0.
        Assert.Equal(new Vector2(-20, 0).ToString(), sky.mainTextureOffset.ToString());
        Find("sky").GetComponent<uvScrolling>().isVertical = true;
        Type("wait 1");
        Assert.Equal(new Vector2(0, -40).ToString(), sky.mainTextureOffset.ToString());
    }

    [Fact]
    public void StartOpensTheMenuOrTheNamedSceneAndReportsBadCommands()
    {
        Open("test");
        // With no arguments Main opens menu and reads commands from standard input. An unparsable
        // wait is reported, not thrown.
        Console.SetIn(new StringReader("show\nwait x\n"));
        Game.Main(new string[0]);
        Console.SetIn(new StringReader("show"));
        // A scene name given as the argument opens that scene instead.
        Game.Main(new[] { "select" });
        Assert.Contains("scene menu\nMain Camera at (0, 0, -10) scale (1, 1, 1)\n", log.ToString());
        Assert.Contains("bad command: wait x", log.ToString());
        Assert.Contains("scene select", log.ToString());
    }
}

/*
 * Runs the game's scripts without the Unity engine. The static constructor registers one builder
 * per scene name with Host. Main opens a scene, then Run reads console commands: each one sets a
 * single frame's input and steps Host's frame loop. Each builder creates that scene's objects and
 * fills the fields that the scripts expect from the editor, using shared helpers for the camera,
 * buttons, texts, health and the enemy and shot prefabs. Prefabs are made with the prefab flag, so
 * they stay out of Host.Objects until a script copies them. Show prints the live objects and the
 * button labels from the last OnGUI pass.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: plays Unity's part. Each scene method creates the objects that the scripts look up, with
/// the Inspector values that the scripts leave open; Run plays the open scene frame by frame from typed
/// commands. The camera sits at (0, 0, -10) and sees 16.67 x 10 units on an 800 x 480 screen.
/// </summary>
public static class Game
{
    /// <summary>
    /// Runs before Main's body because Main is a static member of this class, so every scene is
    /// registered before the first Open. Host.Scenes ignores case, so "Menu" finds the same
    /// builder.
    /// </summary>
    static Game()
    {
        Host.Scenes["menu"] = Menu;
        Host.Scenes["select"] = Select;
        Host.Scenes["sahne"] = Sahne;
        Host.Scenes["gameScore"] = GameScore;
        Host.Scenes["test"] = TestPieces;
    }

    public static void Main(string[] args)
    {
        // Vector ToString and the float parsing both follow the current culture, so this keeps a
        // decimal point in input and output on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // An unknown name only makes Host print that the scene couldn't be loaded, and Run still
        // starts on an empty scene.
        Open(args.Length > 0 ? args[0] : "menu");
        Run(Console.In);
    }

    /// <summary>Loads the scene and plays its first frame.</summary>
    public static void Open(string scene)
    {
        // LoadLevel only records the name; the Step below does the load, which wakes the new
        // objects and then plays their first frame with Start and Update.
        Application.LoadLevel(scene);
        Host.Step();
    }

    /// <summary>Reads one command a line until input ends or the game quits; a malformed one is reported and skipped.</summary>
    public static void Run(TextReader input)
    {
        string line;
        // Host.quit is tested before each read, so nothing more is read once a script calls
        // Application.Quit.
        while (!Host.quit && (line = input.ReadLine()) != null)
        {
            // Repeated spaces are dropped. A blank line gives no words, so the command is "" and
            // is reported as bad.
            if (!Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
            {
                Console.WriteLine("bad command: " + line);
            }
        }
    }

    static bool Command(string[] words)
    {
        float x = 0, y = 0, dx = 0, dy = 0;
        string command = words.Length > 0 ? words[0] : "";
        // Expects "touch x y phase" or "touch x y phase dx dy" in screen pixels. The phase must
        // match a TouchPhase name exactly, since TryParse here ignores no case. IsDefined rejects
        // numbers such as "7" that TryParse would accept. Example: "touch 400 288 Began" maps to
        // world (0, 1), the centre of the menu's basla button.
        if (command == "touch" && (words.Length == 4 || words.Length == 6) && Number(words[1], out x) && Number(words[2], out y)
            && Enum.TryParse(words[3], out TouchPhase phase) && Enum.IsDefined(phase)
            && (words.Length == 4 || Number(words[4], out dx) && Number(words[5], out dy)))
        {
            // Holds for the one Step at the end of this method; Step then empties Input.touches.
            Input.touches = new[] { new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = phase } };
        }
        else if (command == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key) && Enum.IsDefined(key))
        {
            Input.keyDown = key;
        }
        else if (command == "click" && words.Length == 3 && Number(words[1], out x) && Number(words[2], out y))
        {
            GUI.click = new Vector2(x, y);
        }
        else if (command == "wait" && words.Length == 2 && Number(words[1], out float seconds) && seconds >= 0)
        {
            // Frames are seconds / 0.02, rounded half to even. "wait 1" steps 50 frames, while
            // "wait 0.01" gives 0.5, which rounds to 0 frames. The loop stops early if a script
            // quits.
            for (int frame = (int)Math.Round(seconds / Time.deltaTime); frame > 0 && !Host.quit; frame--)
            {
                Host.Step();
            }
            // Returns here so that wait adds no extra frame beyond the ones counted.
            return true;
        }
        else if (command == "show" && words.Length == 1)
        {
            // Steps no frame, so the state printed is that left by the last Step.
            Show();
            return true;
        }
        else
        {
            return false;
        }
        // Touch, key and click commands each play exactly one frame, since Step clears all three
        // input kinds at its end.
        Host.Step();
        return true;
    }

    static bool Number(string word, out float value) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevelName);
        // Only live scene objects are listed; prefabs never join Host.Objects, so they are not
        // printed.
        foreach (GameObject o in Host.Objects)
        {
            string line = o.name + " at " + o.transform.position + " scale " + o.transform.localScale;
            TextMesh text = o.GetComponent<TextMesh>();
            Renderer renderer = o.renderer;
            if (text != null)
            {
                line += " text \"" + text.text + "\"";
            }
            if (renderer is SpriteRenderer sprite)
            {
                // With no sprite, the null-conditional gives null, which the concatenation prints
                // as nothing.
                line += " sprite " + sprite.sprite?.name + " colour " + sprite.color;
            }
            if (renderer != null)
            {
                line += (renderer.enabled ? " shown" : " hidden") + (renderer.material != null ? " offset " + renderer.material.mainTextureOffset : "");
            }
            Console.WriteLine(line);
        }
        // GUI.drawn is cleared just before each OnGUI pass, so this lists the labels of the last
        // frame only.
        GUI.drawn.ForEach(label => Console.WriteLine("button \"" + label + "\""));
    }

    static void Menu()
    {
        MainCamera();
        new GameObject("Banner").AddComponent<AdmobAdsScript>();
        Button<TouchButtonColor>("basla", 0, 1);
        Button<TouchButtonColor>("exit", 0, -2);
    }

    static void Select()
    {
        Camera camera = MainCamera();
        new GameObject("Banner").AddComponent<AdmobAdsScript>();
        Button<TouchButtonColor>("kolay", 0, 2);
        Button<TouchButtonColor>("orta", 0, 0);
        Button<TouchButtonColor>("zor", 0, -2);
        Text("HUD", "").gameObject.AddComponent<FixedLocation>().cn = camera;
    }

    static void Sahne()
    {
        Camera camera = MainCamera();
        camera.gameObject.AddComponent<ShakeScript>();
        GameObject ads = new GameObject("Ads");
        ads.AddComponent<AdmobAdsScript>();
        ads.AddComponent<FullAdmobAdsScript>();
        Text("P_EnemyCount", "0").gameObject.AddComponent<FixedLocation>().cn = camera;
        EnemyCount count = new GameObject("EnemyCountObject").AddComponent<EnemyCount>();

        GameObject player = new GameObject("Player");
        // The view is 10 high and 10 × 800 / 480 ≈ 16.67 wide around x = 0, so its left edge is at
        // -8.33 and the ship starts 2.33 units inside it.
        player.transform.position = new Vector3(-6, 0, 0);
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Collider2D>();
        MoveTouch move = player.AddComponent<MoveTouch>();
        player.AddComponent<WeaponScript>().shotPrefab = Shot("playerShot");
        HealthScript health = Health(player, 40);
        health.isEnemy = false;
        health.gam = count;
        // The player's bar is a separate scene object, starting on the full sprite. The boss's
        // bar, set below, is its own renderer instead.
        health.healthObject = new GameObject("HealthBar").AddComponent<SpriteRenderer>();
        health.healthObject.sprite = health.health100;

        GameObject exit = new GameObject("DestoryObject");
        // A 2 × 20 box at x = -11 spans x -12 to -10 and y -10 to 10, all beyond the left edge at
        // -8.33. Anything leaving the view to the left reaches it.
        exit.transform.position = new Vector3(-11, 0, 0);
        exit.AddComponent<Collider2D>().size = new Vector2(2, 20);
        exit.AddComponent<DestoryOutObject>();

        SpawnerScript spawner = new GameObject("Spawner").AddComponent<SpawnerScript>();
        // y = 8 lies above the view's top edge at y = 5.
        spawner.transform.position = new Vector3(0, 8, 0);
        spawner.pos = move;
        spawner.spawnerKolayObject = EnemyPrefab("kolayEnemy", 1);
        spawner.spawnerOrtaObject = EnemyPrefab("ortaEnemy", 1);
        spawner.spawnerZorObject = EnemyPrefab("zorEnemy", 1);
        spawner.spawnerTrafoObject = EnemyPrefab("poulpiTrafoOdasi", 40);
        // This field points at a component of the prefab, and Host.Instantiate redirects such
        // fields to the copy's own components. Each boss copy therefore changes its own sprite.
        HealthScript bossHealth = spawner.spawnerTrafoObject.GetComponent<HealthScript>();
        bossHealth.healthObject = spawner.spawnerTrafoObject.GetComponent<SpriteRenderer>();

        new GameObject("rain").AddComponent<SpriteRenderer>();
        new GameObject("snow").AddComponent<SpriteRenderer>();
        guiManager weather = new GameObject("guiManager").AddComponent<guiManager>();
        // These are GUI pixels from the top left, with right and bottom edges excluded. "click 20
        // 20" hits the rain button; "click 20 45" falls in the gap between the two buttons.
        weather.rainBtn = new Rect(10, 10, 150, 30);
        weather.snowBtn = new Rect(10, 50, 150, 30);
        objectScrolling scrolling = new GameObject("hills").AddComponent<objectScrolling>();
        scrolling.speed = 1;
        scrolling.resetDistance = -20;
        scrolling.initialDistance = 20;
        GameObject sky = new GameObject("sky");
        // The material is named so that Show prints its texture offset.
        sky.AddComponent<SpriteRenderer>().material = new Material { name = "sky" };
        sky.AddComponent<uvScrolling>();
    }

    static void GameScore()
    {
        MainCamera();
        new GameObject("Banner").AddComponent<AdmobAdsScript>();
        Gameover gameover = new GameObject("Gameover").AddComponent<Gameover>();
        gameover.txt = Text("Skor", "");
        gameover.highScore = Text("YuksekSkor", "");
        Button<TouchButtonColor>("tekrar", 0, 0);
        Button<TouchButtonColor>("exit", 0, -2);
    }

    /// <summary>The test pieces: a button that talks instead of acting, and a sweeping object.</summary>
    static void TestPieces()
    {
        MainCamera();
        Button<TouchButtonTalk>("talk basla", 0, 0);
        new GameObject("sweeper").AddComponent<SpawnerTestScript>();
    }

    static Camera MainCamera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        // The orthographic size stays at the default 5, which gives the view height of 10.
        return camera.AddComponent<Camera>();
    }

    static void Button<T>(string name, float x, float y) where T : TouchButtonLogic, new()
    {
        GameObject button = new GameObject(name);
        button.transform.position = new Vector3(x, y, 0);
        // The 3 × 1 box is centred on (x, y) with strict edges. The button at (0, 1) takes points
        // with x between -1.5 and 1.5 and y between 0.5 and 1.5.
        button.AddComponent<Collider2D>().size = new Vector2(3, 1);
        button.AddComponent<T>();
    }

    static TextMesh Text(string name, string text)
    {
        TextMesh mesh = new GameObject(name).AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    static HealthScript Health(GameObject owner, int hp)
    {
        HealthScript health = owner.AddComponent<HealthScript>();
        health.hp = hp;
        // Both explosions are prefabs kept out of the scene until a script copies them.
        health.exlopsion = new GameObject("explosion", true);
        health.otherExlopsion = new GameObject("shipExplosion", true);
        // Each sprite is named so that Show can print which health sprite is on.
        health.health100 = new Sprite { name = "health100" };
        health.health75 = new Sprite { name = "health75" };
        health.health50 = new Sprite { name = "health50" };
        health.health25 = new Sprite { name = "health25" };
        health.health0 = new Sprite { name = "health0" };
        return health;
    }

    /// <summary>An enemy turned 180 degrees about z, so that its weapon fires left at the ship.</summary>
    static GameObject EnemyPrefab(string name, int hp)
    {
        GameObject enemy = new GameObject(name, true);
        // Traced through Quaternion.Rotate, this turns (1, 0, 0) into (-1, 0, 0). Transform.right
        // is then (-1, 0, 0), and a Self-space Translate by (1, 0, 0) moves the enemy by (-1, 0,
        // 0).
        enemy.transform.localRotation = new Quaternion(0, 0, 1, 0);
        enemy.AddComponent<SpriteRenderer>();
        enemy.AddComponent<Collider2D>();
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<MoveScript>();
        // Each enemy prefab gets its own shot prefab.
        enemy.AddComponent<WeaponScript>().shotPrefab = Shot("enemyShot");
        Health(enemy, hp);
        enemy.AddComponent<Enemy>();
        return enemy;
    }

    static Transform Shot(string name)
    {
        GameObject shot = new GameObject(name, true);
        shot.AddComponent<SpriteRenderer>();
        shot.AddComponent<Collider2D>().size = new Vector2(0.3f, 0.3f);
        shot.AddComponent<Rigidbody2D>();
        shot.AddComponent<MoveScript>();
        shot.AddComponent<ShotScript>().damage = 5;
        // Returns the Transform because that is the type of WeaponScript.shotPrefab.
        return shot.transform;
    }
}

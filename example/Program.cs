// The host's part: builds the scene in code, as the editor would, turns typed lines into input,
// runs the engine's frames and prints what the screen would show.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the game scene from code and then drives it from standard input. Build resets the engine,
/// creates the objects with their positions, box sizes, tags and behaviour components, and links
/// them to the manager. Play turns one typed line into axis and key state and then runs fifty
/// engine frames. Main repeats this for each line until input ends, and after each line prints the
/// time and every active scene object.
/// </summary>
public static class Program
{
    /// <summary>
    /// A width of 0 means no collider, so only objects given a width take part in the engine's
    /// overlap checks. Objects made with add false stay out of Engine.scene, which the engine walks
    /// for Start, Update, physics and triggers.
    /// </summary>
    static GameObject Make(string name, float x, float y, float width = 0, float height = 0, bool add = true)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        if (width > 0)
        {
            g.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        }
        if (add)
        {
            Engine.scene.Add(g);
        }
        return g;
    }

    static GameObject Hidden(string name, GameObject parent = null)
    {
        // A child stays out of the scene and is only linked into its parent's children list. It is
        // reached through GetChild, and Show lists it as a " +name" suffix while it is active.
        var g = Make(name, 0, 0, add: parent == null);
        g.SetActive(false);
        parent?.transform.children.Add(g.transform);
        return g;
    }

    public static gameManager Build()
    {
        // Clears the shared static scene, contacts and step count first. Without this, a second
        // Build, as each test makes, would leave the previous objects running.
        Engine.Reset();
        var manager = Make("manager", 0, 0);
        var gm = manager.AddComponent<gameManager>();
        gm.gameOverWinText = Hidden("winText");
        gm.gameOverLossText = Hidden("lossText");
        gm.replayButton = Hidden("replayButton");

        gm.sidewalk = Make("sidewalk", 0, 0, 40, 1);
        var kill = gm.sidewalk.AddComponent<sidewalkKill>();
        kill.manager = manager;
        kill.gameOverText = gm.gameOverLossText;

        gm.hat = Make("hat", 0, 6, 1, 1);
        gm.hat.AddComponent<hatLogic>().manager = manager;

        gm.mainGuy = Make("man", -8, 1.5f, 1, 2);
        // A gravity scale of 0 cancels the engine's downward pull on the man.
        gm.mainGuy.AddComponent<Rigidbody2D>().gravityScale = 0;
        gm.mainGuy.AddComponent<pedestrianControlUmbrellaGuy>().manager = manager;
        // Order matters here: manHat becomes child 0 and manSmile child 1, the indices the tests
        // read.
        Hidden("manHat", gm.mainGuy);
        Hidden("manSmile", gm.mainGuy);

        gm.umbrella = Make("umbrella", 0, 10, 1, 1);
        gm.umbrella.tag = "Player";
        gm.umbrella.AddComponent<Rigidbody2D>();
        gm.umbrella.AddComponent<SpriteRenderer>();
        gm.umbrella.AddComponent<AudioSource>();
        var control = gm.umbrella.AddComponent<umbrellaControl>();
        control.closeSprite = new Sprite { name = "closed" };
        control.openSprite = new Sprite { name = "open" };
        control.sound_open = new AudioClip { name = "open" };
        control.sound_close = new AudioClip { name = "close" };
        Hidden("caughtHat", gm.umbrella);

        Make("wind", 6, 9, 3, 8).AddComponent<thatWindCanBlowing>();

        var spawner = Make("spawner", 0, 0).AddComponent<pedestrianSpawnControl>();
        // Both pedestrian templates stay out of the scene, so the engine neither runs nor collides
        // them.
        spawner.pedestrianL = Make("pedestrianL", 0, 0, add: false);
        spawner.pedestrianL.tag = "pedestrian_L";
        spawner.pedestrianL.AddComponent<pedestrianControl>().speed = -1;
        spawner.pedestrianR = Make("pedestrianR", 0, 0, add: false);
        spawner.pedestrianR.tag = "pedestrian_R";
        spawner.pedestrianR.AddComponent<pedestrianControl>().leftOrRight = true;

        for (int i = 0; i < 3; i++)
        {
            // The three drops start at (-15, 20), (-3, 35) and (9, 50).
            Make("rain", -15 + 12 * i, 20 + 15 * i).AddComponent<rainMove>();
        }
        return gm;
    }

    // One typed line is one second of play: 'a' or 'd' holds Horizontal, a space presses Space,
    // 'r' clicks the replay button.
    public static void Play(gameManager gm, string line)
    {
        // When both letters are typed, 'a' wins. The axis keeps its value for all fifty frames.
        Input.axes["Horizontal"] = line.Contains('a') ? -1 : line.Contains('d') ? 1 : 0;
        if (line.Contains(' '))
        {
            // Engine.Frame clears pressed keys at its end, so the space counts only in the first
            // of the fifty frames.
            Input.down.Add(KeyCode.Space);
        }
        if (line.Contains('r'))
        {
            gm.ButtonPressed();
        }
        for (int i = 0; i < 50; i++)
        {
            Engine.Frame();
        }
    }

    static string Show(GameObject g) => $"  {g.name} ({g.transform.position.x:0.0}, {g.transform.position.y:0.0})"
        + (g.GetComponent<SpriteRenderer>() is SpriteRenderer r ? $" {r.sprite?.name} {g.transform.eulerAngles.z:0}°" : "")
        + string.Concat(g.transform.children.Where(c => c.gameObject.activeSelf).Select(c => " +" + c.gameObject.name));

    public static void Main()
    {
        var gm = Build();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Play(gm, line);
            // fixedTime is the step count over 50, so after the first line it reads 1.00 and rises
            // by one per line.
            Console.WriteLine($"t = {Time.fixedTime:0.00}");
            foreach (var g in Engine.scene.Where(g => g.activeSelf))
            {
                Console.WriteLine(Show(g));
            }
        }
    }
}

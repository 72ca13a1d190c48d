// The host's part, which Unity plays on a phone: builds the scene that the scripts are wired to,
// runs frames at 60 a second and turns typed commands into touches and button presses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    /// <summary>
    /// Names of public Gameplay methods that the click command may call by reflection; a name
    /// outside this list gives the unknown-command error.
    /// </summary>
    static readonly string[] Buttons = { "Stop", "Play", "ReStart", "StartG", "StopHome", "BAtkUP", "BSpeedUP", "OPFireATKButton", "OPFireSpeedButton", "GameOver" };
    public static Gameplay Gameplay;
    public static Controller Controller;
    /// <summary>
    /// Scripts that have had Start. HashSet.Add returns true only on the first add, which is how
    /// Frame picks out new scripts; Load clears this set along with the scene.
    /// </summary>
    static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

    public static void Main()
    {
        Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>
    /// The stub constructor adds the object to SceneManager.Objects. The parent is set before
    /// localPosition, so x and y become an offset from the parent, which Transform.position adds
    /// back.
    /// </summary>
    static GameObject Make(string name, float x, float y, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.active = active;
        g.transform.parent = parent == null ? null : parent.transform;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// One child per name, called prefix plus name, with only the "1" child active at first; for
    /// example prefix "G" gives G1 active and G20 to G50000 inactive.
    /// </summary>
    static GameObject[] Digits(string prefix, string[] names, GameObject group)
    {
        return names.Select(n => Make(prefix + n, 0, 0, group, n == "1")).ToArray();
    }

    /// <summary>
    /// The SpriteRenderer starts with no sprite, which Show prints as "-" until a digit script sets
    /// one.
    /// </summary>
    static GameObject Digit(string name, GameObject parent)
    {
        GameObject digit = Make(name, 0, 0, parent);
        digit.AddComponent<SpriteRenderer>();
        return digit;
    }

    /// <summary>Builds the scene anew and runs its first frame.</summary>
    public static void Load()
    {
        // Cleared first, so the request that led to this rebuild is not carried out again after
        // the frame run at the end.
        SceneManager.LoadRequested = false;
        // Dropping all objects also drops the previous Gameplay and Controller; both static fields
        // are then pointed at the new ones below.
        SceneManager.Objects.Clear();
        started.Clear();
        GameObject camera = Make("Main Camera", 0, 0);
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        // Gameplay sits on the object that holds the Camera, which is how C_02_HP reaches it
        // through Camera.main.
        Gameplay g = Gameplay = camera.AddComponent<Gameplay>();
        GameObject controller = Make("Controller", 0, 0);
        Controller c = Controller = controller.AddComponent<Controller>();
        g.controllerG = controller;
        c.MainCameraG = camera;
        // Both scripts get the same panel objects; only GL1 is active, so the other panels and
        // their children are skipped by Frame until activated.
        c.GL1 = g.GL1 = Make("GL1", 0, 0);
        c.GL2 = g.GL2 = Make("GL2", 0, 0, null, false);
        c.GL3 = g.GL3 = Make("GL3", 0, 0, null, false);
        c.GL4 = g.GL4 = Make("GL4", 0, 0, null, false);
        // The three guns are children of Player, so they follow it: with the player at x = 30,
        // GunL is at 26 and GunR at 34.
        c.Player = g.Player = Make("Player", 0, 10);
        g.Gun = Make("Gun", 0, 5, g.Player);
        g.GunL = Make("GunL", -4, 5, g.Player);
        g.GunR = Make("GunR", 4, 5, g.Player);
        c.Gun = new[] { g.Gun, g.GunL, g.GunR };
        foreach (GameObject gun in c.Gun)
        {
            gun.AddComponent<C01_Gun>();
        }
        g.G12345 = Make("G12345", 0, 68.7f);
        g.G12345.AddComponent<Animator>();
        GameObject[] level = Digits("G", new[] { "1", "20", "300", "4000", "50000" }, g.G12345);
        g.G1 = level[0]; g.G20 = level[1]; g.G300 = level[2]; g.G4000 = level[3]; g.G50000 = level[4];
        g.TG12345 = Make("TG12345", 0, 0);
        GameObject[] best = Digits("TG", new[] { "1", "20", "300", "4000", "50000" }, g.TG12345);
        g.TG1 = best[0]; g.TG20 = best[1]; g.TG300 = best[2]; g.TG4000 = best[3]; g.TG50000 = best[4];
        g.S12345 = Make("S12345", 7.65f, 0);
        GameObject[] coins = Digits("S", new[] { "1", "20", "300", "4000", "50000", "600000" }, g.S12345);
        g.S1 = coins[0]; g.S20 = coins[1]; g.S300 = coins[2]; g.S4000 = coins[3]; g.S50000 = coins[4]; g.S600000 = coins[5];
        g.RockLV2 = Make("RockLV2", -70, 61.9f);
        g.FireATK = Make("FireATK", 0, -20);
        g.FireSpeed = Make("FireSpeed", 0, -20, null, false);
        g.FireSpeed12345 = Make("FireSpeed12345", 0, 0, g.FireSpeed);
        g.FireSpeedMax = Make("FireSpeedMax", 0, 0, g.FireSpeed, false);
        // Index 0 to 9 hold the digit sprites and index 10 the point; every digit script shares
        // this one array.
        Sprite[] sprites = "0 1 2 3 4 5 6 7 8 9 .".Split(' ').Select(n => new Sprite { name = n }).ToArray();
        // Children are made in this order, and Show lists them in the same order.
        foreach (int i in new[] { 1000, 1, 100, 10 })
        {
            FireATK12345 d = Digit("FireATK" + i, g.FireATK).AddComponent<FireATK12345>();
            d.I = i;
            d.Sprite12345 = sprites;
        }
        foreach (int i in new[] { 100, 10, 1 })
        {
            FireSpeed12345 d = Digit("FireSpeed" + i, g.FireSpeed12345).AddComponent<FireSpeed12345>();
            d.I = i;
            d.Sprite12345 = sprites;
        }
        // Templates for the three rock sizes. Their x scale is the width that C01_Gun uses to
        // decide whether a shot hits. They are taken out of the scene list so that they never
        // update or get found: their Hp starts at 0, and C_02_HP would otherwise destroy them,
        // take units off the wave and pay coins for them.
        float[] widths = { 10, 16, 24 };
        g.rock = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            g.rock[i] = Make("rock" + (i + 1), 0, 0);
            g.rock[i].transform.localScale = new Vector3(widths[i], widths[i], 1);
            g.rock[i].AddComponent<C_02_HP>();
            SceneManager.Objects.Remove(g.rock[i]);
        }
        // Runs Start for every script on an active object, then the first Update.
        Frame();
    }

    /// <summary>One frame of 1/60 s: Start for each script that has not had it, then Update.</summary>
    public static void Frame()
    {
        // At time scale 1 a frame lasts 1/60 s; at 0.5 it counts as 1/120 s, and at 0 nothing that
        // uses deltaTime advances.
        Time.deltaTime = Time.timeScale / 60f;
        // Snapshot taken before any script runs: objects made during this frame's Start or Update
        // wait for the next frame, and only objects active in the hierarchy take part.
        List<MonoBehaviour> live = SceneManager.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        // ToList marks every new script as started before the first Start runs.
        foreach (MonoBehaviour b in live.Where(b => started.Add(b)).ToList())
        {
            Call(b, "Start");
        }
        // Checked per script as the loop goes, so a script whose object was destroyed earlier in
        // this frame, such as a rock at zero Hp, gets no further Update.
        foreach (MonoBehaviour b in live.Where(b => !b.gameObject.destroyed))
        {
            Call(b, "Update");
        }
        // The rebuild waits until every script of this frame has run.
        if (SceneManager.LoadRequested)
        {
            Load();
        }
    }

    /// <summary>
    /// Looks up a public or private instance method by name; a script that lacks it is skipped
    /// without error.
    /// </summary>
    static void Call(MonoBehaviour b, string method)
    {
        MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (m != null)
        {
            m.Invoke(b, null);
        }
    }

    /// <summary>Carries out one typed command; a line it does not know gets an error line.</summary>
    public static void Run(string line)
    {
        // Extra spaces are ignored; a blank line splits into no words and falls through every
        // branch without output.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float x, y, seconds;
        // Both forms set the pointer position; only down also calls ToPointerDown.
        if (w.Length == 3 && (w[0] == "down" || w[0] == "move") && float.TryParse(w[1], out x) && float.TryParse(w[2], out y))
        {
            Input.mousePosition = new Vector3(x, y, 0);
            if (w[0] == "down")
            {
                Controller.ToPointerDown();
            }
        }
        else if (w.Length == 1 && w[0] == "up")
        {
            Controller.ToPointerUp();
        }
        else if (w.Length == 2 && w[0] == "click" && Buttons.Contains(w[1]))
        {
            // A button that asks for a new scene gets it at once, before the next command, rather
            // than after a frame.
            typeof(Gameplay).GetMethod(w[1]).Invoke(Gameplay, null);
            if (SceneManager.LoadRequested)
            {
                Load();
            }
        }
        else if (w.Length == 2 && w[0] == "wait" && float.TryParse(w[1], out seconds))
        {
            // Rounded to whole frames: "wait 0.5" runs 30 frames and "wait 0.02" runs 1.
            for (int i = 0; i < Math.Round(seconds * 60); i++)
            {
                Frame();
            }
        }
        else if (w.Length == 1 && w[0] == "show")
        {
            Show();
        }
        else if (w.Length > 0)
        {
            Console.WriteLine("error: unknown command: " + line);
        }
    }

    static int ActiveCount(params GameObject[] digits)
    {
        return digits.Count(d => d.active);
    }

    /// <summary>
    /// Lists the sprite names of the parent's direct children in scene order, "-" for a child
    /// without a sprite; each child needs a SpriteRenderer.
    /// </summary>
    static string Sprites(GameObject parent)
    {
        return string.Join(" ", SceneManager.Objects.Where(o => o.transform.parent == parent.transform).Select(o => o.GetComponent<SpriteRenderer>().sprite == null ? "-" : o.GetComponent<SpriteRenderer>().sprite.name));
    }

    /// <summary>
    /// Prints saved values and game state in fixed wording that the tests match as text.
    /// </summary>
    static void Show()
    {
        Gameplay g = Gameplay;
        Console.WriteLine("saved: " + string.Join(" ", new[] { "Level", "TopScore", "S", "FireATKLV", "FireSpeed", "Adsing" }.Select(k => k + "=" + PlayerPrefs.GetInt(k))) + " FireATK=" + PlayerPrefs.GetFloat("FireATK"));
        Console.WriteLine("wave: round=" + g.round + " RockAmount=" + g.RockAmount + " BeingRock=" + g.BeingRock + " of " + g.BeingRockMax + " LVUP=" + g.LVUP + " bar x=" + g.RockLV2.transform.position.x.ToString("0.##"));
        Console.WriteLine("prices: attack=" + g.FireATKUpMoneyNeeded + " fire rate=" + g.FireSpeedUpMoneyNeeded + "; time scale=" + Time.timeScale + "; player x=" + g.Player.transform.position.x.ToString("0.##"));
        foreach (GameObject gun in new[] { g.Gun, g.GunL, g.GunR })
        {
            C01_Gun c = gun.GetComponent<C01_Gun>();
            Console.WriteLine(gun.name + ": ATK=" + c.ATK + " hSliderValue=" + c.hSliderValue + " Stop=" + c.Stop);
        }
        foreach (C_02_HP r in UnityEngine.Object.FindObjectsOfType<C_02_HP>())
        {
            Console.WriteLine(r.gameObject.name + " at " + r.transform.position + ": Hp " + r.Hp + " of " + r.MaxHp);
        }
        Console.WriteLine("active: " + string.Join(" ", new[] { g.GL1, g.GL2, g.FireATK, g.FireSpeed, g.FireSpeed12345, g.FireSpeedMax }.Select(o => o.name + "=" + o.active)));
        // The coin group's x is its local position, the other two groups' are world positions.
        Console.WriteLine("digits: level " + ActiveCount(g.G1, g.G20, g.G300, g.G4000, g.G50000) + " at x=" + g.G12345.transform.position.x
            + ", best " + ActiveCount(g.TG1, g.TG20, g.TG300, g.TG4000, g.TG50000) + " at x=" + g.TG12345.transform.position.x
            + ", coins " + ActiveCount(g.S1, g.S20, g.S300, g.S4000, g.S50000, g.S600000) + " at x=" + g.S12345.transform.localPosition.x);
        Console.WriteLine("attack digits: " + Sprites(g.FireATK) + "; fire-rate digits: " + Sprites(g.FireSpeed12345) + "; UP=" + g.G12345.GetComponent<Animator>().GetBool("UP"));
    }
}

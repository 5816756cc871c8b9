// The start: does the engine's part for the scripts in src/. It builds the one scene they expect, then reads the
// host's events from standard input, one a line, and runs the frames through the engine stand-in's player loop.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Aquarium
{
    /// <summary>
    /// Simulated seconds per frame; `wait 1.5` runs 15 frames, each advancing Time by 0.1 times
    /// Time.timeScale.
    /// </summary>
    private const float FrameSeconds = 0.1f;

    /// <summary>
    /// Every scene object by name, for the commands to look up.
    /// </summary>
    private readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    /// <summary>
    /// Each HUD text with the value last printed; starting at null, a text that is never set prints
    /// nothing.
    /// </summary>
    private readonly Dictionary<Text, string> hud = new Dictionary<Text, string>();

    public static void Main()
    {
        Aquarium aquarium = new Aquarium();
        string line;
        while ((line = Console.ReadLine()) != null) aquarium.Do(line);
    }

    public Aquarium()
    {
        // PlayerLoop keeps its objects and contacts in static lists, so each new Aquarium empties
        // them first; the tests build one per run.
        PlayerLoop.NewScene();
        AudioClip error = new AudioClip("error");

        GameObject fish = Add("Fish", "Fish", 0, 0);
        // A 90 degree yaw turns the local z axis to world +x, so a Translate along Vector3.forward
        // moves the fish right; the eel's -90 points it left.
        fish.transform.Rotate(0, 90, 0);
        With<Behaviours>(fish);
        With<GoForward>(fish, "speed", 1f);
        With<MoveToTarget>(fish, "speed", 2f);
        With<FishCollisions>(fish);
        FishHealth health = With<FishHealth>(fish, "startingHealth", 10f, "damagePower", 2f, "healPower", 5f);
        With<Timer>(fish, "maxSeconds", 2f);
        With<TurnTimer>(fish, "maxSeconds", 0.5f);
        With<BagDamageTimer>(fish, "maxSeconds", 2f);
        With<ToxicTimer>(fish, "maxSeconds", 1f);
        With<Animator>(fish);
        // As a child, the radar counts as inactive through activeInHierarchy whenever the fish is.
        With<FishDetectionRadio>(Add("FishRadar", "Untagged", 0, 0, fish));

        With<Food>(Add("Food", "Food", 3, 1), "clip1", new AudioClip("eat"));

        GameObject bolsa = Add("Bolsa", "Bolsa", -3, 1);
        // The bag's renderer sits on this child, which `show Bolsa` reaches through
        // GetComponentInChildren.
        GameObject model = Add("BolsaModel", "Untagged", -3, 1, bolsa);
        With<Renderer>(model);
        With<OnClickBolsa>(bolsa, "obj", bolsa, "modelo", model, "vidas", 3, "alpha", 0.9f, "clip1", new AudioClip("cut"), "clip2", error);

        GameObject cigarrillo = Add("Cigarrillo", "Cigarrillo", 2.1f, 2);
        With<Rigidbody>(cigarrillo);
        With<OnClickCigarrillo>(cigarrillo, "obj", cigarrillo, "speed", 0.5f, "maxpos", 2f, "minpos", -2f, "clip1", new AudioClip("remove"), "clip2", error);

        GameObject petroleo = Add("Petroleo", "Petroleo", 0, 2.5f);
        With<Renderer>(petroleo);
        With<OnClickPetroleo>(petroleo, "obj", petroleo, "maxVida", 100, "alpha", 1f, "clip1", new AudioClip("wipe"), "clip2", error);

        GameObject eel = Add("Eel", "Eel", 8, -2);
        eel.transform.Rotate(0, -90, 0);
        With<EelBehaviours>(eel, "swimSpeed", 0.2f, "fleeSpeed", 3f, "clicksToBeat", 3);
        With<MoveToTarget>(eel, "speed", 1f);
        With<EelCollisions>(eel, "clip1", new AudioClip("bite"));
        With<OnClickEel>(eel, "obj", eel, "clip1", error);
        With<EelRadar>(Add("EelRadar", "Untagged", 8, -2, eel));

        Add("LeftWall", "LeftWall", -5, 0);
        Add("RightWall", "RightWall", 5, 0);
        Add("Ceiling", "Ceiling", 0, 3);
        Add("Floor", "Floor", 0, -3);

        GameObject canvas = Add("Canvas", "Untagged", 0, 0);
        With<GameOverTimer>(canvas, "maxSeconds", 3f);
        // Three Text children of the canvas, in this order, handed to canvasText by index on the
        // next line.
        Text[] texts = new[] { "HealthText", "ScoreText", "GameOverText" }.Select(n => With<Text>(Add(n, "Untagged", 0, 0, canvas))).ToArray();
        With<canvasText>(canvas, "health", health, "HealthText", texts[0], "scoreText", texts[1], "gameOverText", texts[2]);
        foreach (Text t in texts) hud[t] = null;

        With<ToolSelecter>(Add("Tools", "Untagged", 0, 0));
        AudioClip click = new AudioClip("click");
        With<MenuBoton>(Add("Play", "Untagged", 0, 0), "changescene", true, "scene", "Acuario", "clip1", click);
        With<MenuBoton>(Add("Exit", "Untagged", 0, 0), "exit", true, "clip1", click);
        With<MenuBoton>(Add("Pause", "Untagged", 0, 0), "pause", true, "clip1", click);
    }

    /// <summary>
    /// Every object gets a Collider, so a contact can pass one to the trigger messages, and an
    /// AudioSource, which SetActive(false) stops; a null parent leaves it at the root.
    /// </summary>
    private GameObject Add(string name, string tag, float x, float y, GameObject parent = null)
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        o.transform.SetParent(parent?.transform);
        o.AddComponent<Collider>();
        o.AddComponent<AudioSource>();
        objects[name] = o;
        return o;
    }

    // Adds a component and sets its serialized fields, as the scene file would.
    private static T With<T>(GameObject o, params object[] fieldsAndValues) where T : Component, new()
    {
        T component = o.AddComponent<T>();
        // Arguments come as name and value pairs; a name with no such field makes GetField return
        // null and SetValue throw.
        for (int i = 0; i < fieldsAndValues.Length; i += 2)
            typeof(T).GetField((string)fieldsAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fieldsAndValues[i + 1]);
        return component;
    }

    public void Do(string line)
    {
        // Resets the Debug.Log collapse, so a message repeated within one command prints once, and
        // again in the next.
        Debug.ClearDeveloperConsole();
        Console.WriteLine("> " + line);
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;

        float seconds = 0;
        int frames = 0;
        // wait needs invariant-culture seconds, drag an integer frame count, touch, part and send
        // two words after the verb, click and show one; any other form is unreadable.
        bool readable = (w[0], w.Length) switch
        {
            ("wait", 2) => float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds),
            ("drag", 3) => int.TryParse(w[2], out frames),
            ("touch" or "part" or "send", 3) or ("click" or "show", 2) => true,
            _ => false
        };
        if (!readable)
        {
            Console.WriteLine("Cannot read: " + line);
            return;
        }
        // Checks only words that name objects: none for wait, two for touch and part, one
        // otherwise, as send's second word is a method and drag's a count.
        string missing = w.Skip(1).Take(w[0] == "wait" ? 0 : w[0] == "touch" || w[0] == "part" ? 2 : 1).FirstOrDefault(n => !objects.ContainsKey(n));
        if (missing != null)
        {
            Console.WriteLine("No object named " + missing);
            return;
        }

        GameObject a = w[0] == "wait" ? null : objects[w[1]];
        switch (w[0])
        {
            case "wait": for (int i = 0; i < Math.Round(seconds / FrameSeconds); i++) Frame(null, false, false); break;
            // Touch and part only record the contact; its trigger messages go out in the next
            // frame a wait, click or drag runs.
            case "touch": PlayerLoop.Touch(a, objects[w[2]]); break;
            case "part": PlayerLoop.Part(a, objects[w[2]]); break;
            // One frame with the mouse over the object and the left button down.
            case "click": Frame(a, true, false); break;
            case "drag": for (int i = 0; i < frames; i++) Frame(a, false, true); break;
            // The message runs at once, outside any frame, so its HUD changes print with the next
            // frame.
            case "send": a.SendMessage(w[2]); break;
            case "show":
                Renderer renderer = a.transform.GetComponentInChildren<Renderer>();
                // Reports activeSelf rather than activeInHierarchy, and an alpha only when the
                // object or a child has a Renderer.
                Console.WriteLine(a.name + ": position " + a.transform.position + ", active " + a.activeSelf
                    + (renderer ? ", alpha " + renderer.material.color.a.ToString("F2", CultureInfo.InvariantCulture) : ""));
                break;
        }
    }

    // One frame of the player loop, then the HUD's texts that changed.
    private void Frame(GameObject mouseOver, bool click, bool drag)
    {
        PlayerLoop.RunFrame(FrameSeconds, mouseOver, click, drag);
        foreach (Text t in hud.Keys.ToArray())
        {
            if (t.text == hud[t]) continue;
            hud[t] = t.text;
            Console.WriteLine("HUD: " + t.text);
        }
    }
}

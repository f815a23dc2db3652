// The start: a console host that plays the engine's part and no more. It loads level "menu",
// reads one command a line from standard input, runs a few frames after each, and prints what a
// player would see and hear.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        PlayerPrefs.Use("prefs.txt");
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            try
            {
                Do(line);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("cannot do \"" + line + "\": " + e.Message);
            }
    }

    public static void Start()
    {
        Engine.levels["menu"] = Levels.Menu;
        Engine.levels["play"] = Levels.Play;
        Application.LoadLevel("menu");
        Frames(3);
    }

    /// <summary>
    /// click X Y (screen pixels from the top left), type TEXT, key escape, wait SECONDS, screen W H,
    /// show; in level "play" also shoot X Z POWER and hit NAME.
    /// </summary>
    public static void Do(string line)
    {
        var words = line.Trim().Split(' ');
        string rest = line.Trim().Substring(words[0].Length).Trim();
        float F(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "click": Engine.Frame(click: new Vector2(F(1), F(2))); break;
            case "type": Engine.Frame(typed: rest); break;
            case "key": Engine.Frame(key: Enum.Parse<KeyCode>(rest, true)); break;
            case "wait": Frames((int)Math.Ceiling(F(1) / Engine.step)); break;
            case "screen": (Screen.width, Screen.height) = ((int)F(1), (int)F(2)); break;
            case "shoot":
                Controller.dir = new Vector3(F(1), 0, F(2));
                Controller.power = F(3);
                var stick = Named("Cue Stick");
                stick.SetActive(true);
                Engine.Contact(Named("Cue Ball"), stick, true);
                break;
            case "hit": Engine.Contact(Named("Cue Ball"), Named(rest), false); break;
            case "show": Show(); return;
            case "": return;
            default: Console.WriteLine("unknown command: " + line); return;
        }
        Frames(2);
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n && !Engine.quit; i++)
            Engine.Frame();
    }

    static GameObject Named(string name) => Engine.objects.Find(o => o.name == name) ?? throw new ArgumentException("no object " + name);

    static void Show()
    {
        Console.WriteLine("level " + Engine.loadedLevel);
        foreach (var d in Engine.drawn)
            Console.WriteLine("  " + d);
        if (Engine.loadedLevel != "play")
            return;
        foreach (var o in Engine.objects.Where(o => o.name.StartsWith("ball_") || o.name == "Cue Ball"))
            Console.WriteLine($"  {o.name} speed {o.rigidbody.velocity.magnitude:0.###}");
        Console.WriteLine("  Cue Stick active: " + Named("Cue Stick").activeSelf);
        Console.WriteLine($"  mode {Global.mode}; fs {Controller.fs}, foul {Controller.foul}, next {Controller.next}, isGameOver {Controller.isGameOver}; timeScale {Time.timeScale}");
        var m = Named("Sprite").GetComponent<Renderer>().material;
        Console.WriteLine($"  sprite _MainTex offset {m.GetTextureOffset("_MainTex")}, scale {m.GetTextureScale("_MainTex")}");
    }
}

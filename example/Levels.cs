// The levels, built in code as the engine would load them from scenes; art and sounds are blank
// placeholders named after their fields.
using System.Linq;
using UnityEngine;

public static class Levels
{
    /// <summary>
    /// Flags are built in this order, so a country's number is its index here: England is 4 and
    /// Brazil 2, as MenuTests checks.
    /// </summary>
    static readonly string[] countries = { "Australia", "Belgium", "Brazil", "China", "England", "Germany", "Ireland", "Scotland", "Thailand", "Wales" };

    public static void Menu()
    {
        var menu = new GameObject("Main Menu");
        menu.AddComponent<AudioSource>();
        // Fills main_menu's blank art, styles and clips, so whatever it draws or plays prints
        // under the field's name.
        var script = Placeholders(menu.AddComponent<main_menu>());
        script.flags = countries.Select(c => new Texture { name = c }).ToArray();
        (script.quit_bg.width, script.quit_bg.height) = (600, 300);
    }

    public static void Play()
    {
        var cue = new GameObject("Cue Ball");
        // Drag 2 slows bodies at each physics step; tests that need exact speeds set it to 0.
        cue.AddComponent<Rigidbody>().drag = 2;
        cue.AddComponent<AudioSource>();
        Placeholders(cue.AddComponent<ball>());
        for (int i = 1; i <= 9; i++)
            new GameObject("ball_" + i).AddComponent<Rigidbody>().drag = 2;
        new GameObject("Cue Stick").AddComponent<Rigidbody>();
        var sprite = new GameObject("Sprite");
        sprite.AddComponent<Renderer>();
        Placeholders(sprite.AddComponent<SpriteTexture>());
    }

    /// <summary>
    /// Reflects over the public fields of T, the static type at the call; fields of any other type
    /// keep their values.
    /// </summary>
    static T Placeholders<T>(T script)
    {
        foreach (var f in typeof(T).GetFields())
            if (f.FieldType == typeof(Texture))
                f.SetValue(script, new Texture { name = f.Name });
            else if (f.FieldType == typeof(GUIStyle))
                f.SetValue(script, new GUIStyle { name = f.Name });
            else if (f.FieldType == typeof(AudioClip))
                f.SetValue(script, new AudioClip { name = f.Name });
        return script;
    }
}

/*
 * Base for the xunit tests: the constructor clears engine and game statics, captures console
 * output and starts the host at the menu, and helpers drive it. Tests run serially because all of
 * this state is static.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example host afresh: statics, prefs (in memory) and time reset, and what
/// the game says collected.
/// </summary>
public abstract class Game
{
    readonly StringWriter heard = new StringWriter();

    protected Game()
    {
        Engine.Reset();
        (Global.mode, Global.Player1Country, Global.Player2Country, Global.name1, Global.name2) = (0, 0, 0, null, null);
        (Controller.fs, Controller.foul, Controller.p1win, Controller.p2win, Controller.isGameOver, Controller.next, Controller.p9) = (false, false, false, false, false, false, false);
        (Controller.player1, Controller.dir, Controller.power, Controller.clevel1, Controller.clevel2) = (true, Vector3.zero, 0, 1, 1);
        // Set before Program.Start so the first menu load is heard too.
        Console.SetOut(heard);
        Program.Start();
    }

    protected void Do(params string[] lines)
    {
        foreach (var line in lines)
            Program.Do(line);
    }

    protected int Heard(string what) => heard.ToString().Split('\n').Count(l => l.Contains(what));

    /// <summary>
    /// Checks only the latest frame, since each frame clears drawn first.
    /// </summary>
    protected bool Shows(string what) => Engine.drawn.Any(d => d.StartsWith(what));
}

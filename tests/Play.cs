using System;
using System.IO;
using System.Linq;
using UnityEngine;

// Starts the example's scene 0 as a first start of the game and plays it through the example's commands.
public static class Play
{
    public static Magija Start(params string[] remoteSettings)
    {
        // Prefs and statics are cleared and the seed is fixed, so every test starts as a first
        // launch with the same tiles.
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
        Magija.adsvar = 1;
        MusicControler.SongCanvasTracker = 0;
        // The stub's ForceUpdate reads these lines from the file that REMOTE_SETTINGS names.
        var path = Path.GetTempFileName();
        File.WriteAllLines(path, remoteSettings);
        Environment.SetEnvironmentVariable("REMOTE_SETTINGS", path);
        Program.Start();
        return Game();
    }

    public static Magija Game()
    {
        return GameObject.Find("Main Camera").GetComponent<Magija>();
    }

    // Starts the run, then lets the tiles go by until the death screen shows.
    public static string Die()
    {
        var output = Do("tap");
        // At most 20 waits of 0.5 s, so ten seconds of play.
        for (var i = 0; i < 20 && !Game().UIdead.activeInHierarchy; i++)
        {
            output += Do("wait 0.5");
        }
        return output;
    }

    // What the commands printed.
    public static string Do(params string[] commands)
    {
        return Capture(() => commands.ToList().ForEach(c => Console.WriteLine(Program.Command(c))));
    }

    public static string Capture(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            // The console is restored even when the action throws.
            Console.SetOut(console);
        }
        return output.ToString();
    }
}

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the program as a user does: a new start, then console commands.</summary>
static class Game
{
    /// <summary>A new start of the program; a new user has no saved PlayerPrefs.</summary>
    public static void NewRun(bool newUser = true)
    {
        if (newUser) File.Delete(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
        // A new process starts with no ad shown yet.
        typeof(TapsellCodes).GetField("tablighInSecenes", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new bool[4]);
        Program.Start();
    }

    /// <summary>The lines that the commands printed.</summary>
    public static string[] Run(params string[] commands)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (var command in commands) Program.Command(command);
        }
        finally { Console.SetOut(console); }
        return output.ToString().Split('\n');
    }

    public static GameObject Find(string name) => Engine.Visible().FirstOrDefault(o => o.name == name);

    public static string Text(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;

    public static T Find<T>() => Engine.Visible().Select(o => o.GetComponent<T>()).First(c => c != null);

    public static string[] Data(string file, char separator) =>
        File.ReadAllText(Path.Combine(Application.streamingAssetsPath, file)).Split(separator);
}

using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh from MainMenu, with its own prefs file, and plays it with the
/// example host's commands.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        System.Console.SetOut(output);
        Scenes.Register();
        Engine.Boot("MainMenu");
        Engine.Frame();
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Run(line);
        }
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? Engine.Objects.LastOrDefault(o => o.name == name);
    }
}

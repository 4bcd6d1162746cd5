using System.IO;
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
        return Host.Named(name);
    }

    protected static bool Active(string name)
    {
        return Find(name).activeInHierarchy;
    }

    protected static string Text(string name)
    {
        return Find(name).GetComponent<TextMesh>().text;
    }

    protected static string Material(string name)
    {
        return Find(name).GetComponent<Renderer>().sharedMaterial.name;
    }

    protected static void BallMode()
    {
        Run("button MenuController PlayGame", "wait 0.1", "hit Ball(Clone) BallBase_PlayMode", "wait 2.5");
    }

    /// <summary>
    /// Time mode with its instructions closed and the clock running.
    /// </summary>
    protected static void TimeMode()
    {
        Run("button MenuController PlayGame", "wait 0.1", "hit Ball(Clone) TimeBase_PlayMode", "wait 1.5", "tap OK", "wait 0.6");
    }

    protected static void Throw(int balls = 1)
    {
        for (int i = 0; i < balls; i++)
        {
            Run("drag Ball(Clone) 360 300 360 700");
        }
    }

    protected static void ScoreFirstStack()
    {
        Run("enter BottleBlast ScoreFloor", "enter Bottle1 ScoreFloor", "enter Bottle2 ScoreFloor", "enter Bottle3 ScoreFloor");
    }

    protected static void NextLevel()
    {
        Run("button GamePlayController NextLevelButton", "wait 2.2");
    }

    protected static void SetClock(int minutes, int seconds)
    {
        VariableManager.instance.minutes = minutes;
        VariableManager.instance.Seconds = seconds;
    }

    /// <summary>
    /// Has the game spawn barrels until one of that name comes.
    /// </summary>
    protected static GameObject Spawn(string name)
    {
        do
        {
            SpawnController.instance.CreateBarrel();
        }
        while (!SpawnController.instance.BarrelClone.name.StartsWith(name));
        return SpawnController.instance.BarrelClone;
    }
}

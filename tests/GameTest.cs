using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// PlayerPrefs, Time.timeScale and the scripts' statics are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example as its start command does, from a clean engine.</summary>
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        Program.Start();
    }

    protected string Output => output.ToString();

    /// <summary>Typed commands; no script may throw on the way.</summary>
    protected void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
        Assert.DoesNotContain("exception", Output);
    }

    /// <summary>An object of the open scene by name, active or not.</summary>
    protected static GameObject Get(string name) => Engine.Objects.First(g => g.name == name);

    /// <summary>Opens a scene as the one before it would, after setting the keys that it reads.</summary>
    protected void Open(string scene, params (string key, object value)[] prefs)
    {
        foreach (var (key, value) in prefs)
        {
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else PlayerPrefs.SetString(key, (string)value);
        }
        Engine.Load(scene);
        Run("wait 0.02");
    }

    /// <summary>A level after its objective screen is closed.</summary>
    protected void Play(int vehicle = 1, int level = 0)
    {
        Open("GamePlay", ("v", vehicle), ("Levels", level));
        Run("click Ok", "wait 0.02");
    }
}

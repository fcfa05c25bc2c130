using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program anew, with no saved data, and reads what it prints.
/// </summary>
public abstract class Start
{
    readonly StringWriter output = new StringWriter();

    protected Start()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// A start of the program: the engine's world and the scripts' singletons are new.
    /// </summary>
    protected void Boot()
    {
        Engine.Reset();
        GM.instance = null;
        SoundManager.instance = null;
        MainMenuController.instance = null;
        GamePlayController.instance = null;
        PlayerController.instance = null;
        Spawner.instance = null;
        Scenes.Boot();
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            Program.Do(command);
        }
    }

    protected string Printed => output.ToString();

    protected static GameObject Find(string name) => Engine.Active().First(g => g.name == name);

    protected static bool Shown(string name) => Engine.Active().Any(g => g.name == name);
}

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

    /// <summary>
    /// Runs frames until the command finds what it touches in view.
    /// </summary>
    protected void DoWhenInView(string command)
    {
        for (int i = 0; i < 1000; i++)
        {
            int before = Printed.Length;
            Do(command);
            if (!Printed.Substring(before).Contains("in view"))
            {
                return;
            }
            Do("wait 0.1");
        }
        Assert.Fail(command + " never found anything in view");
    }

    protected static void WaitFor(Func<bool> condition)
    {
        for (int i = 0; i < 1000 && !condition(); i++)
        {
            Do("wait 0.1");
        }
        Assert.True(condition());
    }

    protected string Printed => output.ToString();

    protected static GameObject Find(string name) => Engine.Active().First(g => g.name == name);

    protected static bool Shown(string name) => Engine.Active().Any(g => g.name == name);
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine stand-in keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh install and drives the scenes as the example registers them.
public abstract class SceneTest
{
    protected readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Advertisement.isReady = true;
        Advertisement.result = ShowResult.Finished;
        InAppStore.paid = false;
        GameplayScript.isTimeStop = false;
        PlayerScript.isPlayerDead = false;
        Program.RegisterScenes();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    // Frames of 0.01 s for that long.
    protected static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds * 100); i > 0; i--) Host.Frame(0.01f);
    }

    // Any object of the scene by name, active or not.
    protected static GameObject Find(string name)
    {
        return Host.objects.First(g => g.name == name);
    }

    protected static bool Shown(string name)
    {
        return Find(name).activeInHierarchy;
    }

    protected static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }
}

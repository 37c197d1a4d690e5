using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, from a fresh save: the same scene builders, the same Facebook
/// account, the title scene and its first frame.
/// </summary>
static class Play
{
    public static StringWriter Log;

    static Play()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "playerprefs-tests-" + Environment.ProcessId + ".json"));
        Scenes.Register();
    }

    public static CognitoSyncManagerSample Save { get { return CognitoSyncManagerSample.instance; } }

    public static void Title()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Log = new StringWriter();
        Console.SetOut(Log);
        Program.Title();
    }

    public static void Press(string name, string method, object value = null)
    {
        GameObject.Find(name).SendMessage(method, value);
        Engine.Frame();
    }

    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    public static string Label(string name) { return Get<Text>(name).text; }
    public static string Scene { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>A guest picks a class (by its loadmap button) and saves a level-1 hero: the lobby.</summary>
    public static void NewHero(string classButton = "setbubing")
    {
        Title();
        Press("system", "loaddata");
        Press("loadingmaps", classButton);
        Press("loadingmaps", "loadmaps2");
    }
}

using System;
using System.IO;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does: the same scene builders, a fresh save and the Facebook
/// account signed up, then the title scene and its first frame.
/// </summary>
static class Play
{
    public static FB.Account Account;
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
        Account = new FB.Account { Id = "1000001", FirstName = "Ming" };
        Account.Friends["1000002"] = "Hua";
        Account.Friends["1000003"] = "Lan";
        FB.SignUp(Account);
        Log = new StringWriter();
        Console.SetOut(Log);
        SceneManager.LoadScene("title");
        Engine.Frame();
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

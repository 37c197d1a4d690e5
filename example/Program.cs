using System;
using System.Globalization;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part with the engine stand-in. It loads the title scene, then reads lines
/// from standard input: "OBJECT METHOD [NUMBER]" presses a button (a message to that object) and
/// runs a frame; "wait SECONDS" runs that many seconds of frames. After each line it prints the
/// scene and its labels.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        bool quit = false;
        Application.quitting += () => quit = true;

        Title();
        PrintScene();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) { continue; }
            Console.WriteLine("> " + line);
            try
            {
                if (words[0] == "wait")
                {
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                }
                else if (GameObject.Find(words[0]) is GameObject target && words.Length > 1)
                {
                    target.SendMessage(words[1], words.Length > 2 ? words[2] : null);
                    Engine.Frame();
                }
                else
                {
                    Console.WriteLine("No active object " + words[0] + " to press");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
            }
            if (!quit) { PrintScene(); }
        }
    }

    /// <summary>
    /// Signs the Facebook stand-in up with the start's own account, then loads the title scene and
    /// runs its first frame.
    /// </summary>
    public static void Title()
    {
        var account = new FB.Account { Id = "1000001", FirstName = "Ming" };
        account.Friends["1000002"] = "Hua";
        account.Friends["1000003"] = "Lan";
        FB.SignUp(account);
        SceneManager.LoadScene("title");
        Engine.Frame();
    }

    static void PrintScene()
    {
        Console.WriteLine("[" + SceneManager.GetActiveScene().name + "]");
        foreach (Text label in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (label.enabled) { Console.WriteLine("  " + label.name + ": " + label.text); }
        }
    }
}

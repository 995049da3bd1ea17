using System;
using System.IO;
using System.Linq;
using UnityEngine;

// The engine stand-in is one static world: tests take turns.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the start's own scenes through the start's own commands.</summary>
static class Game
{
    public static void Menu() => Host.Start();

    /// <summary>The level, loaded from the main menu's PLAY, with its first frames run.</summary>
    public static void Level()
    {
        Host.Start();
        Play("Return", "wait 2");
    }

    /// <summary>Runs the commands and returns what they printed, Debug.Log lines included.</summary>
    public static string Play(params string[] commands)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (string command in commands) Host.Run(command, output);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);

    public static T Get<T>(string name) => Find(name).GetComponent<T>();

    public static GameObject Player => Find("Player");

    /// <summary>Puts the player on the ground at x and lets it settle.</summary>
    public static void PutPlayer(float x, float y = 1f)
    {
        Player.transform.position = new Vector3(x, y, 0);
        Play("wait 3");
    }

    /// <summary>A private field, read as the tests need to see what a script keeps.</summary>
    public static T Field<T>(object target, string name) =>
        (T)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(target);
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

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

    /// <summary>Holds F with the mouse on this world point, and clicks.</summary>
    public static string ThrowAt(float x, float y)
    {
        Vector3 eye = Find("Main Camera").transform.position;
        return Play(FormattableString.Invariant($"mouse {640 + (x - eye.x) * 72} {360 + (y - eye.y) * 72}"), "F+Mouse0");
    }

    /// <summary>Walks to a pickup and takes it.</summary>
    public static void Take(string pickup, string entry)
    {
        PutPlayer(Find(pickup).transform.position.x);
        Choose(entry);
    }

    /// <summary>The open action menu's entries, top first.</summary>
    public static List<string> Entries()
    {
        Transform panel = Scenes.choicePanel.transform;
        return Enumerable.Range(0, panel.childCount).Select(i => panel.GetChild(i).GetComponent<Text>()).Where(t => t)
            .OrderByDescending(t => t.transform.localPosition.y).Select(t => t.text).ToList();
    }

    /// <summary>Opens the action menu, moves the cursor down to the entry and runs it.</summary>
    public static string Choose(string entry)
    {
        string said = Play("E");
        int down = Entries().IndexOf(entry);
        Assert.True(down >= 0, entry + " is not in: " + string.Join(", ", Entries()));
        for (int i = 0; i < down; i++) said += Play("S");
        return said + Play("E");
    }

    /// <summary>The comment shown, or null.</summary>
    public static string Comment => Find("Comment Panel").activeSelf ? Get<Text>("Comment Text").text : null;

    /// <summary>Reads the comment out: E until the panel hides, and returns its lines.</summary>
    public static List<string> ReadComment()
    {
        var lines = new List<string>();
        while (Comment != null)
        {
            lines.Add(Comment);
            Play("E");
        }
        return lines;
    }

    /// <summary>A private field, read as the tests need to see what a script keeps.</summary>
    public static T Field<T>(object target, string name) =>
        (T)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(target);
}

// The host's part of the engine: it loads the first scene and runs frames from typed commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static bool quit;

    /// <summary>Registers the scenes and loads the first one, the main menu.</summary>
    public static void Start()
    {
        Scenes.Register();
        Application.quitting -= Quit;
        Application.quitting += Quit;
        quit = false;
        Engine.Reset();
        Engine.LoadScene(Scenes.Menu);
    }

    static void Quit() => quit = true;

    /// <summary>
    /// One command: "KEY[+KEY...] [N]" holds keys for N frames (1 by default), then lets them go (a
    /// key still held from the command before is let go for a frame first), "mouse X Y" puts the
    /// mouse at a screen pixel, "wait N" runs N frames with no key, "look" prints the screen.
    /// </summary>
    public static void Run(string line, TextWriter output)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        int Count(int at) => words.Length > at ? int.Parse(words[at]) : 1;
        switch (words[0])
        {
            case "look":
                Look(output);
                return;
            case "mouse":
                Engine.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                return;
            case "wait":
                Frames(Count(1));
                return;
        }
        KeyCode[] keys = words[0].Split('+').Select(k => Enum.Parse<KeyCode>(k, true)).ToArray();
        if (keys.Any(Input.GetKey)) Frames(1);
        Frames(Count(1), keys);
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count && !quit; i++) Engine.Frame(keys);
    }

    public static void Look(TextWriter output)
    {
        output.WriteLine("scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy && !(o.transform is RectTransform)))
        {
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            Vector3 p = go.transform.position;
            output.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} [{1}] at ({2:0.##}, {3:0.##}){4}",
                go.name, go.tag, p.x, p.y, sprite && sprite.flipX ? " flipX" : ""));
        }
        foreach (Text text in Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Text>()).Where(t => t))
            if (!Scenes.choicePanel || text.transform.parent != Scenes.choicePanel.transform)
                output.WriteLine("  text \"" + text.text + "\" " + text.color);
        if (Scenes.heldItem)
        {
            output.WriteLine("held: " + (Scenes.heldItem.sprite ? Scenes.heldItem.sprite.name : "nothing"));
            output.WriteLine("black: " + Scenes.black.color.a.ToString("0.##", CultureInfo.InvariantCulture));
        }
        if (Scenes.choicePanel && Scenes.choicePanel.activeSelf)
        {
            output.WriteLine("menu:");
            Transform panel = Scenes.choicePanel.transform;
            var children = Enumerable.Range(0, panel.childCount).Select(i => panel.GetChild(i).gameObject).ToList();
            foreach (Text entry in children.Select(c => c.GetComponent<Text>()).Where(t => t).OrderByDescending(t => t.transform.localPosition.y))
            {
                bool pointed = children.Any(c => c.activeSelf && c.GetComponent<Image>() && c.transform.localPosition.y == entry.transform.localPosition.y);
                output.WriteLine((pointed ? "  > " : "    ") + entry.text);
            }
        }
    }
}

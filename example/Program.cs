/*
 * Drives the game from standard input. Main registers the scenes, queues scene 0 and runs two
 * frames, then passes each line to Run until input ends or Engine.quitting is set. Run splits the
 * line into words and echoes it. It looks up the object named by the second word, up to its dot,
 * and turns the first word into a script method call, a mouse press, drag or release, a key, a
 * wait or a printed object tree. The tests drive the game through the same Run.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays Unity's part: registers the scenes, loads scene 0, runs frames and feeds the player's
/// commands from standard input to the scripts, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        // One frame builds scene 0, the next wakes it.
        Engine.Frame();
        Engine.Frame();
        string line;
        // The quitting check comes first, so once Application.Quit sets it no further line is
        // read.
        while (!Engine.quitting && (line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
            return;
        Console.WriteLine("> " + line);
        // For "click MainMenu.onPlayClick" the object looked up is MainMenu; for drag the second
        // word is a number and the lookup result goes unused.
        GameObject named = words.Length > 1 ? Engine.Find(words[1].Split('.')[0]) : null;
        if (named == null && (words[0] == "click" || words[0] == "press" || words[0] == "show"))
        {
            Console.WriteLine("no object " + words[1].Split('.')[0] + " in this scene");
            return;
        }
        switch (words[0])
        {
            case "click":
                // Example: "click SelectionScript.onCharacterClick 2" calls onCharacterClick on
                // that object's script with "2" as the button; the frame after lets Update and due
                // Invokes react.
                Click(named, words[1].Split('.')[1], words.Length > 2 ? words[2] : null);
                Engine.Frame();
                break;
            case "press":
                Engine.Press(named);
                break;
            case "drag":
                // The drag starts from the current mouse position; "drag -1 0 20" steps it to (-1,
                // 0) over 20 frames, and with no count it jumps there in one.
                Engine.Drag(Number(words[1]), Number(words[2]), words.Length > 3 ? int.Parse(words[3]) : 1);
                break;
            case "release":
                Engine.Release();
                break;
            case "key":
                Engine.Key(Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                // "wait 0.5" runs Math.Round(0.5 × 60) = 30 frames.
                Engine.Wait(Number(words[1]));
                break;
            case "show":
                Show(named.transform, "");
                break;
            default:
                throw new ArgumentException("unknown command: " + line);
        }
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    // A button's click: each script sits on an object of its own name.
    static void Click(GameObject target, string methodName, string button)
    {
        MonoBehaviour script = target.GetComponent<MonoBehaviour>();
        MethodInfo method = script.GetType().GetMethod(methodName);
        // A one-parameter method gets a new GameObject named after the third word; it joins
        // Engine's object list and goes with the next scene load.
        method.Invoke(script, method.GetParameters().Length == 0 ? null : new object[] { new GameObject(button) });
    }

    static void Show(Transform transform, string indent)
    {
        tk2dSprite sprite = transform.GetComponent<tk2dSprite>();
        Console.WriteLine(indent + transform.gameObject.name + " active=" + transform.gameObject.activeSelf
            + " position=" + transform.position + " scale=" + transform.localScale
            + (sprite == null ? "" : " alpha=" + sprite.color.a.ToString("F2", CultureInfo.InvariantCulture)));
        for (int i = 0; i < transform.childCount; i++)
            Show(transform.GetChild(i), indent + "  ");
    }
}

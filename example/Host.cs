// The example host: does the Unity player's part. It builds the scenes, loads MainMenu and plays
// it from typed commands, one a line, on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Every scene builder is registered before Boot looks the name up, and the first Frame gives
    /// the menu's scripts their Start before any command is read. The loop runs until standard
    /// input ends, when ReadLine gives null.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Engine.Boot("MainMenu");
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Too few words make an index run past the array, and a number that is not one makes
            // float.Parse throw; either prints a notice and the next line is read. Exceptions of
            // other types are not caught here.
            try
            {
                Run(line);
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
                Console.WriteLine("incomplete command: " + line);
            }
        }
    }

    /// <summary>
    /// Runs one command; every command but wait and show is followed by one frame.
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // How many words after the command are object names: two for hit and enter, one for show,
        // tap, drag and button, none otherwise. For "drag Ball 0 0 100 200" only Ball is looked
        // up; the four numbers are left for Drag.
        int names = words[0] == "hit" || words[0] == "enter" ? 2 : new[] { "show", "tap", "drag", "button" }.Contains(words[0]) ? 1 : 0;
        // Take stops at the last word, so "hit Ball" gives one object, and named[1] then throws
        // IndexOutOfRangeException, which Main reports as incomplete.
        GameObject[] named = words.Skip(1).Take(names).Select(Named).ToArray();
        if (named.Contains(null))
        {
            // Object i came from word i + 1, since word 0 is the command.
            Console.WriteLine("no object named " + words[Array.IndexOf(named, null) + 1]);
            return;
        }
        switch (words[0])
        {
            // wait and show return before the closing frame: wait runs its own frames, and show
            // only reads.
            case "wait":
                Engine.Wait(Number(words[1]));
                return;
            case "show":
                Show(named[0]);
                return;
            case "tap":
                // Press and release land on separate frames, so Update can see the pointer held
                // for one frame; with the closing frame, a tap takes two frames.
                named[0].SendMessage("OnMouseDown");
                Engine.Frame();
                named[0].SendMessage("OnMouseUp");
                break;
            case "drag":
                Drag(named[0], Number(words[2]), Number(words[3]), Number(words[4]), Number(words[5]));
                break;
            case "button":
                // The third word names the method and an optional fourth is passed as a string, so
                // "button X M 1" calls M on X with "1"; without a fourth word the value is null.
                named[0].SendMessage(words[2], words.Length > 3 ? words[3] : null);
                break;
            // An unknown key name fails the guard and falls through to default, reported as an
            // unknown command; case is ignored in the name.
            case "key" when Enum.TryParse(words[1], true, out KeyCode key):
                Engine.PressKey(key);
                break;
            case "hit":
                // Each object receives a Collision naming the other, as both sides of one contact.
                named[0].SendMessage("OnCollisionEnter", new Collision(named[1]));
                named[1].SendMessage("OnCollisionEnter", new Collision(named[0]));
                break;
            case "enter":
                named[0].SendMessage("OnTriggerEnter", named[1].GetComponent<Collider>());
                named[1].SendMessage("OnTriggerEnter", named[0].GetComponent<Collider>());
                break;
            case "pause":
                // ToList takes a snapshot first, so handlers that create or destroy objects do not
                // change the list while it is walked.
                Engine.Objects.Where(o => o.activeInHierarchy).ToList().ForEach(o => o.SendMessage("OnApplicationPause", true));
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        Engine.Frame();
    }

    /// <summary>
    /// The newest active object of that name, else the newest inactive one.
    /// </summary>
    public static GameObject Named(string name)
    {
        return GameObject.Find(name) ?? Engine.Objects.LastOrDefault(o => o.name == name);
    }

    static float Number(string text)
    {
        // InvariantCulture makes "1.5" read the same under any locale; text that is not a number
        // throws FormatException.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Pointer down at the first point, moved over ten frames to the second, released there.
    /// </summary>
    static void Drag(GameObject target, float x1, float y1, float x2, float y2)
    {
        Input.mousePosition = new Vector3(x1, y1, 0f);
        target.SendMessage("OnMouseDown");
        for (int step = 1; step <= 10; step++)
        {
            // The frame comes before each move, so the press and all ten moves fall on different
            // frames.
            Engine.Frame();
            // The pointer is step tenths of the way along: from (0, 0) to (100, 200), step 3 puts
            // it at (30, 60) and step 10 exactly at the end.
            Input.mousePosition = new Vector3(x1 + (x2 - x1) * step / 10, y1 + (y2 - y1) * step / 10, 0f);
            target.SendMessage("OnMouseDrag");
        }
        target.SendMessage("OnMouseUp");
    }

    /// <summary>
    /// Prints one line: the name, active or inactive, then tag, text, material, sprite and velocity
    /// for those the object has; the default tag is left out, and text from a TextMesh wins over a
    /// UI Text.
    /// </summary>
    static void Show(GameObject target)
    {
        List<string> parts = new List<string> { target.name, target.activeInHierarchy ? "active" : "inactive" };
        if (target.tag != "Untagged")
        {
            parts.Add("tag=" + target.tag);
        }
        string text = target.GetComponent<TextMesh>()?.text ?? target.GetComponent<Text>()?.text;
        if (text != null)
        {
            parts.Add("text=" + text);
        }
        if (target.GetComponent<Renderer>()?.sharedMaterial is Material material)
        {
            parts.Add("material=" + material.name);
        }
        if (target.GetComponent<Image>()?.sprite is Sprite sprite)
        {
            parts.Add("sprite=" + sprite.name);
        }
        if (target.GetComponent<Rigidbody>() is Rigidbody body)
        {
            parts.Add("velocity=" + body.velocity);
        }
        Console.WriteLine(string.Join(" ", parts));
    }
}

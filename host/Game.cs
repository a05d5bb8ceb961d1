// The player's side of the host: starts the engine stand-in on a save folder and carries out the
// commands that stand for frames passing, clicks, taps, contacts, animation events and keys.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Resets the engine first, so nothing from an earlier start remains, and sets the save folder
    /// before MainScene loads, so scripts that read saves on Awake find it.
    /// </summary>
    public static void Start(string saveFolder)
    {
        Engine.Reset();
        Engine.SaveFolder = saveFolder;
        Scenes.Register();
        SceneManager.LoadScene("MainScene");
    }

    public static void Run(string line)
    {
        // Words split on spaces, and the rest rejoins every word after the first with single
        // spaces, so "click  Start" looks up "Start".
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        var rest = string.Join(" ", words.Skip(1));
        try
        {
            switch (words[0])
            {
                case "frames":
                    // A count of zero or less runs no frame; a missing or non-numeric count is
                    // caught below as a bad command.
                    for (int i = int.Parse(words[1]); i > 0; i--) Engine.Frame();
                    break;
                // A click reaches the handlers only when the button is both enabled and
                // interactable; otherwise it is reported.
                case "click":
                    var button = Find(rest)?.GetComponent<Button>();
                    if (button == null) Console.WriteLine("No button: " + rest);
                    else if (button.enabled && button.interactable) button.onClick.Invoke();
                    else Console.WriteLine("Button disabled: " + rest);
                    break;
                case "tap":
                    Find(rest)?.SendMessage("OnMouseDown");
                    break;
                case "hit":
                    // The first name receives the contact and the second is the object it touched;
                    // nothing is sent when the second is not found.
                    var other = Find(words[2]);
                    if (other) Find(words[1])?.SendMessage("OnCollisionEnter2D", new Collision2D(other));
                    break;
                case "enter":
                    var collider = Find(words[2])?.GetComponent<Collider2D>();
                    if (collider) Find(words[1])?.SendMessage("OnTriggerEnter2D", collider);
                    break;
                case "send":
                    // A fourth word is parsed as an int argument; without one, null is passed.
                    Find(words[1])?.SendMessage(words[2], words.Length > 3 ? int.Parse(words[3]) : null);
                    break;
                case "pause":
                    SendAll("OnApplicationPause");
                    break;
                case "resume":
                    SendAll("OnApplicationFocus");
                    break;
                case "key":
                    // An unknown key name throws ArgumentException, caught below; the key only
                    // takes effect during the next frame.
                    Engine.PressKey(Enum.Parse<KeyCode>(rest));
                    break;
                case "load":
                    SceneManager.LoadScene(rest);
                    break;
                case "show":
                    // With no name every root is shown; a missing name gives null, which the check
                    // skips.
                    foreach (var go in rest == "" ? Engine.Roots : new[] { Find(rest) })
                        if (go && go.activeSelf) Show(go, "");
                    break;
                default:
                    Console.WriteLine("Unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("Bad command: " + line);
        }
    }

    static GameObject Find(string name)
    {
        var go = GameObject.Find(name);
        if (go == null) Console.WriteLine("No object: " + name);
        return go;
    }

    // The app leaving or coming back: every active object hears it.
    static void SendAll(string message)
    {
        // The active objects are copied first, since handlers may switch objects on or off while
        // the messages go out.
        foreach (var go in Engine.ActiveObjects().ToArray()) go.SendMessage(message, true);
    }

    // The screen: active objects with their texts and the state of their buttons.
    static void Show(GameObject go, string indent)
    {
        var line = indent + go.name;
        var text = go.GetComponent<Text>();
        if (text != null) line += " \"" + text.text + "\"";
        var button = go.GetComponent<Button>();
        if (button != null) line += button.enabled && button.interactable ? " [button]" : " [button, disabled]";
        Console.WriteLine(line);
        // Each level of children adds two spaces of indent; inactive children and everything under
        // them are left out.
        foreach (Transform t in go.transform)
            if (t.gameObject.activeSelf) Show(t.gameObject, indent + "  ");
    }
}

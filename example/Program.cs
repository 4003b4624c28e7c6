using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: builds the scene named on the command line, runs Unity's frame loop on the engine
/// stand-in, and takes one command a line from standard input, printing the state after each.
/// </summary>
public static class Program
{
    // A tap runs 1.75 s of game time at timeScale 1, in frames coarse enough that a script's
    // per-frame log stays short.
    const float FrameTime = 0.25f;
    const int TapFrames = 7;

    public static void Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.WriteLine("usage: run | vehicles | loading WIDTH");
            return;
        }
        Start(args);
        Console.Write(State());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Do(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetBaseException().Message);
            }
            Console.Write(State());
        }
    }

    /// <summary>
    /// A new run of the game on Android, in the level given: args[0] is the scene, args[1] the
    /// screen width.
    /// </summary>
    public static void Start(string[] args)
    {
        Player.Clear();
        PlayerPrefs.all.Clear();
        Application.platform = RuntimePlatform.Android;
        Screen.width = args.Length > 1 ? int.Parse(args[1]) : 1280;
        Player.levels = new string[] { args[0] };
        Player.build = Scenes.Build;
        Player.Load(args[0]);
        Player.Frame(FrameTime);
    }

    public static void Do(string line)
    {
        string[] words = line.Trim().Split(new char[] { ' ' }, 2);
        string rest = words.Length > 1 ? words[1] : "";
        string[] pair = rest.Split(new char[] { ' ' }, 2);
        int frames = 1;
        switch (words[0])
        {
            case "tap":
                if (!Tap(rest))
                {
                    return;
                }
                frames = TapFrames;
                break;
            case "back":
                Input.keyDown = KeyCode.Escape;
                break;
            case "focus":
                Player.Focus(true);
                break;
            case "pref":
                PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
                break;
            case "send":
                UnityPlayer.UnitySendMessage("SDKManager", pair[0], pair.Length > 1 ? pair[1] : "");
                break;
            case "toast":
                SDKManager.GetInstance().ShowToast(rest);
                break;
            default:
                Console.WriteLine("commands: tap NAME, back, focus, pref KEY VALUE, send METHOD TEXT, toast TEXT");
                return;
        }
        for (int i = 0; i < frames; i++)
        {
            Player.Frame(FrameTime);
        }
    }

    // A touch released over the object's point on screen.
    static bool Tap(string name)
    {
        GameObject target = GameObject.Find(name);
        Camera camera = Camera.main;
        Vector3 point = target && camera ? camera.WorldToScreenPoint(target.transform.position) : new Vector3(-1, -1, 0);
        if (point.x < 0 || point.y < 0 || point.x > Screen.width || point.y > Screen.height)
        {
            Console.WriteLine(name + " is not on screen");
            return false;
        }
        Input.mousePosition = point;
        Input.mouseUp = true;
        return true;
    }

    /// <summary>
    /// The loaded level, timeScale, the PlayerPrefs set so far, and each active object with what
    /// shows of it.
    /// </summary>
    public static string State()
    {
        StringBuilder state = new StringBuilder();
        state.AppendLine("level " + Application.loadedLevelName + ", timeScale " + Time.timeScale);
        state.Append("prefs");
        foreach (KeyValuePair<string, int> pref in PlayerPrefs.all)
        {
            state.Append(" " + pref.Key + "=" + pref.Value);
        }
        state.AppendLine();
        foreach (GameObject o in Player.objects)
        {
            if (!o.activeInHierarchy)
            {
                continue;
            }
            state.Append("  " + o.name);
            TextMesh text = o.GetComponent<TextMesh>();
            AudioSource audio = o.GetComponent<AudioSource>();
            if (text != null)
            {
                state.Append(" \"" + text.text + "\"");
            }
            if (o.transform.localPosition.y != 0)
            {
                state.Append(" y " + o.transform.localPosition.y);
            }
            if (o.transform.localScale.x != 1)
            {
                state.Append(" x scale " + o.transform.localScale.x);
            }
            if (audio != null)
            {
                state.Append(" volume " + audio.volume);
            }
            state.AppendLine();
        }
        return state.ToString();
    }
}

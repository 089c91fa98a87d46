using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds the scene, then runs it at about 60 frames a second on typed lines,
/// until the input ends.
/// </summary>
public static class Program
{
    private static readonly Dictionary<string, KeyCode> Keys = new Dictionary<string, KeyCode>
    {
        { "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow }, { "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow }, { "back", KeyCode.Escape }
    };
    private static readonly Dictionary<string, Vector2> Swipes = new Dictionary<string, Vector2>
    {
        { "left", new Vector2(-400, 0) }, { "right", new Vector2(400, 0) }, { "up", new Vector2(0, 400) }, { "down", new Vector2(0, -400) }
    };
    private static readonly Queue<Action> Pending = new Queue<Action>();
    private static string _screenShown;

    public static void Main()
    {
        var lines = new ConcurrentQueue<string>();
        bool ended = false;
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Enqueue(line);
            ended = true;
        }) { IsBackground = true }.Start();

        Scene.Build();
        while (!ended || !lines.IsEmpty || Pending.Count > 0)
        {
            string line;
            if (lines.TryDequeue(out line)) Enter(line);
            Frame(1 / 60f);
            Thread.Sleep(16);
        }
    }

    /// <summary>
    /// Turns a typed line into input for the coming frames: a key, a swipe from the screen's centre
    /// or a click on an active button.
    /// </summary>
    public static void Enter(string line)
    {
        string[] words = line.Trim().Split(' ');
        var centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
        Button button = words.Length == 2 && words[0] == "click" ? ActiveButtons().FirstOrDefault(b => b.gameObject.name == words[1]) : null;
        if (words.Length == 1 && Keys.ContainsKey(words[0]))
        {
            Pending.Enqueue(() => EngineStandIn.PressKey(Keys[words[0]]));
        }
        else if (words.Length == 2 && words[0] == "swipe" && Swipes.ContainsKey(words[1]))
        {
            Pending.Enqueue(() => EngineStandIn.Touch(TouchPhase.Began, centre));
            Pending.Enqueue(() => EngineStandIn.Touch(TouchPhase.Ended, centre + Swipes[words[1]]));
        }
        else if (button != null)
        {
            Pending.Enqueue(() => EngineStandIn.Click(button));
        }
        else
        {
            Console.WriteLine("? left, right, up, down, swipe left|right|up|down, click BUTTON, back");
        }
    }

    /// <summary>
    /// Runs one frame with the next pending input, then prints the level on stage and the buttons
    /// that can be clicked when they change.
    /// </summary>
    public static void Frame(float deltaTime)
    {
        if (Pending.Count > 0) Pending.Dequeue()();
        EngineStandIn.Step(deltaTime);
        string screen = "level: " + GameObject.FindGameObjectWithTag("levelBehaviour").name + ", buttons: " + string.Join(" ", ActiveButtons().Select(b => b.gameObject.name));
        if (screen != _screenShown) Console.WriteLine(_screenShown = screen);
    }

    private static IEnumerable<Button> ActiveButtons()
    {
        return UnityEngine.Object.FindObjectsOfType<Button>();
    }
}

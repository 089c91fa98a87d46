using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A new scene of the start, with PlayerPrefs of its own, played in game time on typed lines
/// while its screen is read.
/// </summary>
public abstract class Play : IDisposable
{
    private static readonly string[] Moves = { "left", "right", "up", "down" };
    private static readonly string[] Arrows = { "←", "→", "↑", "↓" };
    private readonly TextWriter _console = Console.Out;
    protected readonly StringWriter Output = new StringWriter();
    protected readonly string Prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "PlayerPrefs.txt");

    protected Play()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Prefs));
        System.Globalization.CultureInfo.CurrentUICulture = System.Globalization.CultureInfo.InvariantCulture;
        Console.SetOut(Output);
        NewScene();
    }

    protected void NewScene()
    {
        Output.GetStringBuilder().Clear();
        EngineStandIn.Reset(Prefs);
        Scene.Build();
        Run(0.1f);
    }

    protected void Run(float seconds)
    {
        for (float time = 0; time < seconds; time += 0.05f) Program.Frame(0.05f);
    }

    /// <summary>
    /// Each line as a player types it, with time for it to take effect.
    /// </summary>
    protected void Enter(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Enter(line);
            Run(0.4f);
        }
    }

    protected bool Shows(string line)
    {
        return Output.ToString().Split(Environment.NewLine).Contains(line);
    }

    /// <summary>
    /// The moves that repeat the arrows shown since the last banner.
    /// </summary>
    protected string[] Shown()
    {
        string screen = Output.ToString();
        return screen.Substring(screen.LastIndexOf("Banner:")).Split(Environment.NewLine)
            .Where(l => l.StartsWith("Arrow: ")).Select(l => Moves[Array.IndexOf(Arrows, l.Substring(7))]).ToArray();
    }

    protected string WrongMove(int index)
    {
        return Moves.First(m => m != Shown()[index]);
    }

    /// <summary>
    /// Starts a run and makes a wrong first move once the arrows have shown.
    /// </summary>
    protected void Lose()
    {
        Enter("click Play");
        Run(7);
        Enter(WrongMove(0));
        Run(1.5f);
    }

    public void Dispose()
    {
        Console.SetOut(_console);
        Directory.Delete(Path.GetDirectoryName(Prefs), true);
    }
}

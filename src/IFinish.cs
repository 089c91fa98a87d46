using System;

/// <summary>
/// How a level ends when the run is lost. OnEnd is raised once the ending has played.
/// </summary>
public interface IFinish
{
    event EventHandler OnEnd;

    void Execute();

    void RemoveEvents();
}

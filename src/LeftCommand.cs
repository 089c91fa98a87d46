using System;

/// <summary>
/// An implementer of the ICommand for performing the Action of the handler.
/// </summary>
public class LeftCommand : Command
{
    /// <summary>
    /// Class Constructor.
    /// </summary>
    public LeftCommand(GameHandler gameHandler) : base(gameHandler) { }

    /// <summary>
    /// Implement from ICommand and calls Action in respective gameHandler(receiver).
    /// </summary>
    public override void Execute()
    {
        // Matching against the target is done by reference in GameController, not here.
        Handler.Action();
    }

    public override void Undo()
    {
        // Moves cannot be undone, so callers must never call Undo.
        throw new NotSupportedException();
    }
}

using System;

/// <summary>
/// An implementer of the ICommand for performing the Action of the handler.
 /// </summary>
public class DownCommand : Command
{
    /// <summary>
    /// Class Contructor.
    /// </summary>
    public DownCommand(GameHandler gameHandler) : base(gameHandler) { }

    /// <summary>
    /// Implement from ICommand and calls Action in respective gameHandler(receiver).
    /// </summary>
    public override void Execute()
    {
        // Every direction command calls the same Action. The direction is told apart only by the
        // command instance, not by what Execute does.
        Handler.Action();
    }

    public override void Undo()
    {
        // Moves cannot be undone, so callers must never call Undo.
        throw new NotSupportedException();
    }
}

/// <summary>
/// A player's move. Each direction is its own command, carried out on the GameHandler(receiver).
/// </summary>
public abstract class Command
{
    protected GameHandler Handler { get; private set; }

    public Command(GameHandler gameHandler)
    {
        Handler = gameHandler;
    }

    public abstract void Execute();

    public abstract void Undo();
}

/// <summary>
/// The receiver of the move commands.
/// </summary>
public class GameHandler
{
    public void Action()
    {
        // A move does nothing of its own. GameController matches it against the arrows shown.
    }
}

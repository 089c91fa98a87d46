/// <summary>
/// The locations, in the order of the level prefabs in LevelManager.
/// </summary>
public enum Level
{
    Construction,
    Sawmill,
    Autodump,
    Backstreet,
    Gym,
    Lake,
    NewYear
}

public static class View
{
    /// <summary>
    /// The windows, in the order of the window prefabs in ViewDelegate.
    /// </summary>
    public enum Window
    {
        Score,
        Confirm
    }
}

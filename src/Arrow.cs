public enum Arrow
{
    Left,
    Right,
    Up,
    Down
}

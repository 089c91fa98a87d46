public class Backstreet : LevelFinish
{
}

public class Sawmill : LevelFinish
{
}

public class Gym : LevelFinish
{
}

public class Lake : LevelFinish
{
}

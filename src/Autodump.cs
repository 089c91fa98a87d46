public class Autodump : LevelFinish
{
}

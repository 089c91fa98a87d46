public class NewYear : LevelFinish
{
}

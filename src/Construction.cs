public class Construction : LevelFinish
{
}

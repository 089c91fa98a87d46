/// <summary>
/// Holds constant identifiers and thresholds for achievement and leaderboard reports.
/// Leaderboard.GetId maps the seven named Level values to their leaderboard id strings and returns
/// an empty string for any other value; GameController sends the result with the final score on
/// each failed round. AchievementTarget values are compared for exact equality with counters kept
/// in PlayerPrefs: 50 completed waves, 100 failed rounds, 150 restarts and 5 unlocked locations.
/// Lucky is a float threshold for the ratio of failures to completed waves.
/// </summary>
public static class GoogleConst
{
    public static class Leaderboard
    {
        public const string Construction = "LEADERBOARD_ID_CONSTRUCTION";
        public const string Sawmill = "LEADERBOARD_ID_SAWMILL";
        public const string Autodump = "LEADERBOARD_ID_AUTODUMP";
        public const string Backstreet = "LEADERBOARD_ID_BACKSTREET";
        public const string Gym = "LEADERBOARD_ID_GYM";
        public const string Lake = "LEADERBOARD_ID_LAKE";
        public const string NewYear = "LEADERBOARD_ID_NEWYEAR";

        public static string GetId(Level level)
        {
            string id = string.Empty;
            switch (level)
            {
                case Level.Construction:
                    id = GoogleConst.Leaderboard.Construction;
                    break;
                case Level.Sawmill:
                    id = GoogleConst.Leaderboard.Sawmill;
                    break;
                case Level.Autodump:
                    id = GoogleConst.Leaderboard.Autodump;
                    break;
                case Level.Backstreet:
                    id = GoogleConst.Leaderboard.Backstreet;
                    break;
                case Level.Gym:
                    id = GoogleConst.Leaderboard.Gym;
                    break;
                case Level.Lake:
                    id = GoogleConst.Leaderboard.Lake;
                    break;
                case Level.NewYear:
                    id = GoogleConst.Leaderboard.NewYear;
                    break;
                default:
                    break;
            }

            return id;
        }
    }

    public static class Achievement
    {
        public const string Lucky = "ACHIEVEMENT_ID_LUCKY";
        public const string Wunderkind = "ACHIEVEMENT_ID_WUNDERKIND";
        public const string Researcher = "ACHIEVEMENT_ID_RESEARCHER";
        public const string Deathstreak = "ACHIEVEMENT_ID_DEATHSTREAK";
        public const string Tireless = "ACHIEVEMENT_ID_TIRELESS";
    }

    public static class AchievementTarget
    {
        public const float Lucky = 0.75f;
        public const int Wunderkind = 50;
        public const int Researcher = 5;
        public const int Deathstreak = 100;
        public const int Tireless = 150;
    }
}

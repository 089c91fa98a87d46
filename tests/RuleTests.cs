using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    private List<string> Reports { get { return Main.Instance.googlePlayController.reports; } }

    [Fact]
    public void WunderkindAtTheFiftiethWave()
    {
        // With 48 stored, repeating one wave reports nothing, and repeating a second wave reports
        // Wunderkind.
        PlayerPrefs.SetInt("max_passed_combo", 48);
        Enter("click Play");
        Run(7);
        Enter(Shown());
        Assert.DoesNotContain("achievement: ACHIEVEMENT_ID_WUNDERKIND 100%", Reports);

        Run(12);
        Enter(Shown());
        Assert.Contains("achievement: ACHIEVEMENT_ID_WUNDERKIND 100%", Reports);
    }

    [Fact]
    public void DeathstreakAtTheHundredthDeathAndLuckyWithFewWaves()
    {
        // With 98 deaths stored, the first loss reports no achievement, and the next loss reports
        // Deathstreak. Lucky is not reported while max_passed_combo is 200, but it is reported
        // once it is 100 in a fresh scene.
        PlayerPrefs.SetInt("death_count", 98);
        PlayerPrefs.SetInt("max_passed_combo", 200);
        Lose();
        Assert.DoesNotContain(Reports, r => r.StartsWith("achievement"));

        Enter("click Restart");
        Run(7);
        Enter(WrongMove(0));
        Assert.Contains("achievement: ACHIEVEMENT_ID_DEATHSTREAK 100%", Reports);
        Assert.DoesNotContain("achievement: ACHIEVEMENT_ID_LUCKY 100%", Reports);

        PlayerPrefs.SetInt("death_count", 99);
        PlayerPrefs.SetInt("max_passed_combo", 100);
        NewScene();
        Lose();
        Assert.Contains("achievement: ACHIEVEMENT_ID_LUCKY 100%", Reports);
    }

    [Fact]
    public void TirelessAtTheHundredFiftiethRestart()
    {
        // With 148 restarts stored, the first restart reports nothing and the second reports
        // Tireless.
        PlayerPrefs.SetInt("restart_level_count", 148);
        Lose();
        Enter("click Restart");
        Assert.DoesNotContain(Reports, r => r.StartsWith("achievement"));

        Run(7);
        Enter(WrongMove(0));
        Run(1.5f);
        Enter("click Restart");
        Assert.Contains("achievement: ACHIEVEMENT_ID_TIRELESS 100%", Reports);
    }

    [Fact]
    public void ResearcherAtTheFifthBoughtLocation()
    {
        // The 1000 points cover both prices. Sawmill brings the count to four with no report, and
        // Gym as the fifth reports Researcher.
        PlayerPrefs.SetInt("unlocked_locations", 3);
        PlayerPrefs.SetInt("score", 1000);
        Enter("click Locations", "click Sawmill", "click Confirm");
        Assert.Empty(Reports);

        Enter("click Locations", "click Gym", "click Confirm");
        Assert.Contains("achievement: ACHIEVEMENT_ID_RESEARCHER 100%", Reports);
    }

    [Fact]
    public void TheBestScoreIsKeptUnlessBeaten()
    {
        // A loss with score 0 leaves the stored best of 10 unchanged.
        PlayerPrefs.SetInt("best_score_Construction", 10);
        Lose();
        Assert.Equal(10, PlayerPrefs.GetInt("best_score_Construction"));
    }

    [Fact]
    public void EachLevelHasItsLeaderboard()
    {
        foreach (Level level in System.Enum.GetValues(typeof(Level)))
        {
            // Sawmill, for example, must give LEADERBOARD_ID_SAWMILL.
            Assert.Equal("LEADERBOARD_ID_" + level.ToString().ToUpper(), GoogleConst.Leaderboard.GetId(level));
        }
    }

    [Fact]
    public void SliceCutsVisibleCellsAndRebuildTurnsThemBack()
    {
        var texture = new Texture2D(300, 300);
        // i % 300 is the pixel's column, so columns 0 to 99 get alpha 0 and the left third of the
        // picture is transparent; the test expects six parts from this picture.
        texture.SetPixels(Enumerable.Range(0, 300 * 300).Select(i => new Color(1, 1, 1, i % 300 < 100 ? 0 : 1)).ToArray());
        var picture = new GameObject("Picture");
        // The picture is built inactive and activated only after pass and rootParts are set.
        // Adding components to an inactive object wakes nothing, so Slice's Awake sees these
        // values.
        picture.SetActive(false);
        picture.AddComponent<SpriteRenderer>().sprite = Sprite.Create(texture, new Rect(0, 0, 300, 300), Vector2.zero);
        var slice = picture.AddComponent<Slice>();
        slice.pass = 3;
        slice.rootParts = new GameObject("Parts").transform;
        picture.SetActive(true);

        Transform[] parts = slice.rootParts.Cast<Transform>().ToArray();
        Assert.Equal(6, parts.Length);

        // A part turned to 90 degrees is expected back at 45 after one step and Rebuild(true).
        parts[0].eulerAngles = new Vector3(0, 0, 90);
        EngineStandIn.Step(0.1f);
        slice.Rebuild(true);
        Assert.Equal(45, parts[0].eulerAngles.z, 3);

        // After WakeUP, a part that is moved down stays where it was put through a step.
        slice.WakeUP(Vector2.zero, Vector2.zero, false);
        parts[0].localPosition = new Vector3(0, -5, 0);
        EngineStandIn.Step(0.1f);
        Assert.Equal(-5, parts[0].localPosition.y, 3);
    }

    [Fact]
    public void TheCameraShowsTheTargetWidth()
    {
        // orthographicSize is half the view's height in world units.
        Assert.Equal(9.6f, Camera.main.orthographicSize, 3);
    }

    [Fact]
    public void SwipesTakeTheLongerAxisAndTheTrailFollowsTheFinger()
    {
        var swipes = new List<SwipeRecognizer.Direction>();
        System.Action<SwipeRecognizer.Direction> record = swipes.Add;
        SwipeRecognizer.Swipe += record;
        // (300, -100) is mostly horizontal and gives Right; (100, -300) is mostly vertical with
        // negative y and gives Down; (-60, 60) adds no swipe, as the two-item list shows.
        foreach (Vector2 drag in new[] { new Vector2(300, -100), new Vector2(100, -300), new Vector2(-60, 60) })
        {
            EngineStandIn.Touch(TouchPhase.Began, new Vector2(540, 960));
            Run(0.05f);
            EngineStandIn.Touch(TouchPhase.Ended, new Vector2(540, 960) + drag);
            Run(0.05f);
        }
        SwipeRecognizer.Swipe -= record;
        Assert.Equal(new[] { SwipeRecognizer.Direction.Right, SwipeRecognizer.Direction.Down }, swipes);

        Transform trail = Object.FindObjectOfType<TrailHandler>().transform;
        // Moving the touch to screen x 1080 puts the trail at world x 5.4.
        EngineStandIn.Touch(TouchPhase.Moved, new Vector2(1080, 960));
        Run(0.05f);
        Assert.Equal(5.4f, trail.position.x, 3);
    }
}

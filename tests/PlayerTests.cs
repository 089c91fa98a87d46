/*
 * Drives the game through typed lines (clicks, arrow moves, swipes and the back key) and checks
 * the printed screen, PlayerPrefs, Google Play reports and the objects left in the scene. Play
 * gives each test a fresh scene and prefs file, so a SetInt before the first click acts as earlier
 * saved progress. After "click Play", Run(7) gives the first wave's arrows time to show before
 * Shown reads them.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : Play
{
    [Fact]
    public void RepeatingAWaveWithTheArrowKeysScoresEachMoveAndStartsTheNext()
    {
        Enter("click Play");
        Run(7);
        string[] wave = Shown();
        // The first wave always holds three arrows; the next wave is only checked to hold between
        // three and six.
        Assert.Equal(3, wave.Length);
        Assert.True(Shows("Banner: Ready"));

        // Each correct move prints a score, so after three correct moves both "Score: 1" and
        // "Score: 3" have appeared.
        Enter(wave);
        Run(12);

        Assert.True(Shows("Score: 1") && Shows("Score: 3"));
        Assert.Null(Object.FindObjectOfType<TutorialController>());
        Assert.True(Shows("Banner: Wave 2"));
        Assert.InRange(Shown().Length, 3, 6);
    }

    [Fact]
    public void ASwipeIsAMove()
    {
        Enter("click Play");
        Run(7);
        Enter("swipe " + Shown()[0]);

        Assert.True(Shows("Score: 1"));
    }

    [Fact]
    public void AWrongMoveEndsTheRunSavesItAndShowsTheScoreWindow()
    {
        Enter("click Play");
        Run(7);
        // One correct move followed by a wrong second move ends the run with score 1, which is
        // stored as the score, as the Construction best and as one death.
        Enter(Shown()[0], WrongMove(1));

        Assert.Equal(1, PlayerPrefs.GetInt("score"));
        Assert.Equal(1, PlayerPrefs.GetInt("best_score_Construction"));
        Assert.Equal(1, PlayerPrefs.GetInt("death_count"));
        Assert.Contains("leaderboard: LEADERBOARD_ID_CONSTRUCTION 1", Main.Instance.googlePlayController.reports);
        // On a loss, every Rigidbody2D in the level stops being kinematic and is given a velocity,
        // so the parts fall.
        Assert.All(Object.FindObjectsOfType<Rigidbody2D>(), part => Assert.False(part.isKinematic));
        Assert.All(Object.FindObjectsOfType<Rigidbody2D>(), part => Assert.NotEqual(Vector2.zero, part.velocity));
        // The score window is absent right after the loss and appears a second later.
        Assert.Null(Object.FindObjectOfType<ScoreView>());

        Run(1);
        Assert.True(Shows("Title: Score") && Shows("Points: 1"));
    }

    [Fact]
    public void RestartPutsTheLevelBackWholeAndStartsANewRun()
    {
        Lose();
        Enter("click Restart");

        Assert.Null(Object.FindObjectOfType<ScoreView>());
        Rigidbody2D[] parts = Object.FindObjectsOfType<Rigidbody2D>();
        // Nine parts stand again, all of them kinematic. Splitting on "Banner: Ready" gives one
        // more piece than there are banners, so 2 banners means the new run has started.
        Assert.Equal(9, parts.Length);
        Assert.All(parts, part => Assert.True(part.isKinematic));
        Assert.Equal(2, Output.ToString().Split("Banner: Ready").Length - 1);
        Assert.True(Main.Instance.isEnableExit);
    }

    [Fact]
    public void MenuAndTheBackKeyGoBackToTheMainMenu()
    {
        // The 5 is points from an earlier run; going to the menu shows them and makes the cloud
        // save.
        PlayerPrefs.SetInt("score", 5);
        Lose();
        Enter("back");
        // In the score window, the back key does not leave game mode.
        Assert.True(GameController.Instance.IsGameMode);

        Enter("click Menu");
        Assert.True(Shows("Score: 5") && Shows("cloud save: fortune_memory"));
        Assert.Contains(Object.FindObjectsOfType<Button>(), button => button.gameObject.name == "Play");

        // During a run, the back key does return to the main menu.
        Enter("click Play", "back");
        Assert.False(GameController.Instance.IsGameMode);
        Assert.Contains(Object.FindObjectsOfType<Button>(), button => button.gameObject.name == "Play");
    }

    [Fact]
    public void LocationsOpenWhenUnlockedOrBoughtWithPoints()
    {
        Enter("click Locations", "click Construction");
        Assert.True(Shows("analytics: location name=Construction"));

        Enter("click Locations", "click Sawmill");
        // Sawmill cannot be bought with 0 points, so no confirm window opens.
        Assert.Null(Object.FindObjectOfType<ConfirmView>());

        // With 25 points, Cancel keeps the points and the current level. Confirm takes 20, leaving
        // 5, stores Sawmill as 1 and copies the prefs into the cloud file.
        PlayerPrefs.SetInt("score", 25);
        Enter("click Sawmill", "click Cancel");
        Assert.True(Shows("Description: Open Sawmill for your points?"));
        Assert.Equal(25, PlayerPrefs.GetInt("score"));
        Assert.Equal(Level.Construction, LevelManager.Instance.CurrentLevel);

        Enter("click Sawmill", "click Confirm");
        Assert.Equal(5, PlayerPrefs.GetInt("score"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sawmill"));
        Assert.True(Shows("Sawmill: Best score 0") && Shows("analytics: unlock_location location=Sawmill"));
        Assert.Contains("Sawmill=1", File.ReadAllLines(Path.Combine(Path.GetDirectoryName(Prefs), "cloud", "fortune_memory")));

        Lose();
        // A wrong first move in Sawmill reports a score of 0 to that location's own leaderboard.
        Assert.Contains("leaderboard: LEADERBOARD_ID_SAWMILL 0", Main.Instance.googlePlayController.reports);
    }

    [Fact]
    public void TheSoundButtonTurnsTheSoundOffAndOn()
    {
        Enter("click Sound");
        // The sound button switches the listener volume between 0 and 1.
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Shows("SoundIcon: sound_off"));

        Enter("click Sound");
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void TextsAreInTheDevicesLanguage()
    {
        // ru-RU is not a neutral culture, so systemLanguage reads its parent "ru". Its English
        // name "Russian" parses to SystemLanguage.Russian. NewScene rebuilds the scene so that the
        // texts are chosen again.
        System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("ru-RU");
        NewScene();

        Enter("click Locations");
        Assert.True(Shows("Sawmill: 20 очков, чтобы открыть"));
    }

    [Fact]
    public void ProgressIsKeptForTheNextStart()
    {
        PlayerPrefs.SetInt("score", 25);
        Enter("click Locations", "click Sawmill", "click Confirm");
        NewScene();

        Enter("click Locations");
        Assert.True(Shows("Sawmill: Best score 0"));
    }
}

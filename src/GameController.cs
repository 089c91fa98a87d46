/*
 * Runs one round of an arrow-memory game. After a banner it shows a random arrow sequence, then
 * checks each left, right, up or down input (arrow key or swipe) against the head of that
 * sequence. A correct input scores, and when the sequence runs out a new wave starts. A wrong
 * input stores totals in PlayerPrefs, reports score and achievements and hands over to the level's
 * finish, whose OnEnd event opens the score window. GenerateConditionCommands fills
 * _conditionCommands, RandomCondition moves it into _targetCommand, and ExecuteCommand consumes
 * that from the front. Each LevelManager load ends in OnLevelLoadComplete, which rebinds the
 * finish and runs any pending restart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Main class to run game
/// </summary>
public class GameController : MonoBehaviour
{
    /// <summary>
    /// These are the inclusive low and exclusive high bounds for the random wave length, since
    /// Random.Range on ints excludes its maximum. Waves after the first hold 3 to 6 arrows.
    /// </summary>
    public const int MinDifficulty = 3;
    public const int MaxDifficulty = 7;

    public GameUIController gameUI;
    public bool IsGameMode;
    public AudioSource musicSource;

    /// <summary>
    /// Set in Awake, so the last GameController to wake replaces any earlier one.
    /// </summary>
    private static GameController _instance;
    private IFinish _finish;
    /// <summary>
    /// Every accepted input is appended. ExecuteCommand checks only the last entry, and the list is
    /// cleared when a wave is completed.
    /// </summary>
    private List<Command> _commands = new List<Command>();  //Player input user commands
    private Command[] _availableCommands = new Command[4];  //Array with all possible commands
    /// <summary>
    /// This is the pool for the wave being shown. RandomCondition takes entries from it in random
    /// order and removes each one after its 1.5-second display.
    /// </summary>
    private List<Command> _conditionCommands = new List<Command>();
    /// <summary>
    /// This is the sequence the player must repeat, in display order. ExecuteCommand compares input
    /// with index 0 and removes that entry on a match.
    /// </summary>
    private List<Command> _targetCommand = new List<Command>();
    /// <summary>
    /// Kept so that a failure or a back press can stop the display coroutine.
    /// </summary>
    private IEnumerator _currentSequence;
    private bool _isSequenceShowing;
    private int _score;
    private int _wave = 1;
    private Command _leftCommand;
    private Command _rightCommand;
    private Command _upCommand;
    private Command _downCommand;
    private bool _isFirstCommandExecuted;
    private bool _isExecuteLock;
    private System.Action _restartAction;
    private int _deathCount;

    private GameController() { }

    public static GameController Instance { get { return _instance; } }

    private void Awake()
    {
        _instance = this;
        gameUI = FindObjectOfType<GameUIController>();
        SwipeRecognizer.Swipe += HandleSwipe;

        LevelManager.Instance.Load(LevelManager.Instance.CurrentLevel, OnLevelLoadComplete);
    }

    public void OnLevelLoadComplete()
    {
        // The finish is looked up again on every load, because LevelFactory reads it from
        // whichever level object is currently tagged. ShowScoreWindow is then attached to its
        // OnEnd.
        _finish = LevelFactory.GetFinish(LevelManager.Instance.CurrentLevel);
        _finish.RemoveEvents();
        _finish.OnEnd += ShowScoreWindow;

        // Set only by RestartGame, so a restart begins play only once the reloaded level is ready.
        if (_restartAction != null)
        {
            _restartAction();
        }
    }

    private void Start()
    {
        // All four commands share one GameHandler, and ExecuteCommand compares them by reference.
        // These four instances are therefore the only values that can ever match a target.
        GameHandler gameHandler = new GameHandler();
        _leftCommand = new LeftCommand(gameHandler);
        _rightCommand = new RightCommand(gameHandler);
        _upCommand = new UpCommand(gameHandler);
        _downCommand = new DownCommand(gameHandler);

        // Instantiate command list
        _availableCommands[0] = _leftCommand;
        _availableCommands[1] = _rightCommand;
        _availableCommands[2] = _upCommand;
        _availableCommands[3] = _downCommand;
    }

    private void OnDestroy()
    {
        SwipeRecognizer.Swipe -= HandleSwipe;
    }

    private void Update()
    {
        HandleKeyboard();
    }

    /// <summary>
    /// Draws pass commands with repetition allowed; for example, pass 4 could give Left, Up, Left,
    /// Down. StartCoroutine runs RandomCondition up to its first yield immediately, so
    /// _isSequenceShowing is already true when this returns.
    /// </summary>
    private void GenerateConditionCommands(int pass, string delayText)
    {
        for (int i = 0; i < pass; i++)
        {
            _conditionCommands.Add(_availableCommands[UnityEngine.Random.Range(0, _availableCommands.Length)]);
        }

        _currentSequence = RandomCondition(pass, 2.25f, delayText);
        StartCoroutine(_currentSequence);
    }

    private void HandleKeyboard()
    {
        // Both input paths pass the same four gates. While any gate fails, the press is dropped
        // rather than queued.
        if (!Main.Instance.isEnableExit) return;

        if (!IsGameMode) return;

        if (_isExecuteLock)
            return;

        if (_isSequenceShowing)
        {
            return;
        }

        // Only one arrow key counts in a frame, as ExecuteCommand locks input at once.
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            AddCommand(_leftCommand);
            ExecuteCommand();
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            AddCommand(_rightCommand);
            ExecuteCommand();
        }
        else if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            AddCommand(_upCommand);
            ExecuteCommand();
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            AddCommand(_downCommand);
            ExecuteCommand();
        }
    }

    /// <summary>
    /// Subscribed to the static SwipeRecognizer.Swipe event in Awake. Directions outside the four
    /// cases are ignored.
    /// </summary>
    private void HandleSwipe(SwipeRecognizer.Direction direction)
    {
        if (!Main.Instance.isEnableExit) return;

        if (!IsGameMode) return;

        if (_isExecuteLock)
            return;

        if (_isSequenceShowing)
        {
            return;
        }

        switch (direction)
        {
            case SwipeRecognizer.Direction.Left:
                AddCommand(_leftCommand);
                ExecuteCommand();
                break;

            case SwipeRecognizer.Direction.Right:
                AddCommand(_rightCommand);
                ExecuteCommand();
                break;

            case SwipeRecognizer.Direction.Up:
                AddCommand(_upCommand);
                ExecuteCommand();
                break;

            case SwipeRecognizer.Direction.Down:
                AddCommand(_downCommand);
                ExecuteCommand();
                break;
        }
    }

    /// <summary>
    /// Timeline for pass 3 and delay 2.25: the banner appears at 0 s, arrows at 2.25, 3.75 and 5.25
    /// s, and input is unblocked at 6.75 s. Each step draws a random index from the remaining pool,
    /// so the display order is shuffled.
    /// </summary>
    private IEnumerator RandomCondition(int pass, float delay, string delayText)
    {
        _isSequenceShowing = true;
        gameUI.ShowDelayText(delayText);
        yield return new WaitForSeconds(delay);

        while (pass > 0)
        {
            int random = UnityEngine.Random.Range(0, _conditionCommands.Count);

            // Picks the arrow from the command's string form. A command whose string matches none
            // of these cases still joins the target sequence but shows no arrow.
            switch (_conditionCommands[random].ToString())
            {
                case "LeftCommand":
                    gameUI.ShowArrow(Arrow.Left);
                    break;
                case "RightCommand":
                    gameUI.ShowArrow(Arrow.Right);
                    break;
                case "UpCommand":
                    gameUI.ShowArrow(Arrow.Up);
                    break;
                case "DownCommand":
                    gameUI.ShowArrow(Arrow.Down);
                    break;
            }

            _targetCommand.Add(_conditionCommands[random]);
            yield return new WaitForSeconds(1.5f);
            _conditionCommands.RemoveAt(random);
            pass--;
        }

        _isSequenceShowing = false;
    }

    public void AddCommand(Command command)
    {
        _commands.Add(command);
    }

    //Takes "last player input" for current command, compares it with the generated one and either generates a new sequence or finishes the level
    public void ExecuteCommand()
    {
        // Each input starts a fresh 0.25-second lock, so a second press within that time is
        // dropped.
        StartCoroutine(LockExecute(0.25f));

        if (!_isFirstCommandExecuted)
        {
            gameUI.tutorialController.Hide();
            _isFirstCommandExecuted = true;
        }

        // Get last player iteration
        int idx = _commands.Count - 1;
        // The command runs whether or not it matches the target.
        _commands[idx].Execute();

        if (_commands[idx] == _targetCommand[0])
        {
            _score++;
            gameUI.scoreUpSound.Play();
            gameUI.scoreLabel.SetText(_score.ToString());
            gameUI.scoreLabel.AnimationManager.PlayAnimation(0f, 0);
            _targetCommand.RemoveAt(0);

            // Generate new combination
            if (_targetCommand.Count == 0)
            {
                // max_passed_combo counts every completed wave across all sessions. Wunderkind is
                // reported only on the call where the count becomes exactly 50.
                int passedCombo = PlayerPrefs.GetInt("max_passed_combo");
                passedCombo++;
                PlayerPrefs.SetInt("max_passed_combo", passedCombo);

                if (passedCombo == GoogleConst.AchievementTarget.Wunderkind)
                {
                    Main.Instance.googlePlayController.ReportAchievementProgress(GoogleConst.Achievement.Wunderkind, 100.0f);
                }

                // History and targets are reset before the next wave. _wave goes from 1 to 2 on
                // the first cleared wave, so the banner reads "Wave 2".
                _commands.Clear();
                _targetCommand.Clear();
                _wave++;
                int pass = UnityEngine.Random.Range(MinDifficulty, MaxDifficulty);
                GenerateConditionCommands(pass, "Wave " + _wave);
            }
        }
        else
        {
            // The round score is added to the lifetime "score" total that LevelLoader spends on
            // unlocks. The per-level best uses a key such as best_score_Gym, built from the Level
            // name.
            PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + _score);

            int bestScore = PlayerPrefs.GetInt("best_score_" + LevelManager.Instance.CurrentLevel.ToString());
            if (_score > bestScore)
            {
                PlayerPrefs.SetInt("best_score_" + LevelManager.Instance.CurrentLevel.ToString(), _score);
            }

            // From here the finish bound in OnLevelLoadComplete takes over; its OnEnd event is
            // what opens the score window.
            _finish.Execute();
            Main.Instance.googlePlayController.ReportLeaderboardScore(_score, GoogleConst.Leaderboard.GetId(LevelManager.Instance.CurrentLevel));

            // The field is reloaded from the stored lifetime count, so the resets to 0 in
            // RestartGame and BackToMainMenu last only until the next failure.
            _deathCount = PlayerPrefs.GetInt("death_count");
            _deathCount++;
            PlayerPrefs.SetInt("death_count", _deathCount);

            if (_deathCount == GoogleConst.AchievementTarget.Deathstreak)
            {
                Main.Instance.googlePlayController.ReportAchievementProgress(GoogleConst.Achievement.Deathstreak, 100.0f);

                // Lucky is checked only at the failure that reaches Deathstreak. For example, 100
                // failures against 120 completed waves gives 0.83, above 0.75. With no completed
                // waves, the float division gives infinity, which also passes.
                float ratio = (float)_deathCount / PlayerPrefs.GetInt("max_passed_combo");
                if (ratio > GoogleConst.AchievementTarget.Lucky)
                {
                    Main.Instance.googlePlayController.ReportAchievementProgress(GoogleConst.Achievement.Lucky, 100.0f);
                }
            }

            // Blocks further input until StartGame clears the flag.
            _isSequenceShowing = true;
            StopCoroutine(_currentSequence);
        }
    }

    private IEnumerator LockExecute(float duration)
    {
        _isExecuteLock = true;
        yield return new WaitForSeconds(duration);
        _isExecuteLock = false;
    }

    /// <summary>
    /// Shows the round score, which is still set here because it is reset only on restart or return
    /// to the menu.
    /// </summary>
    private void ShowScoreWindow(object sender, System.EventArgs e)
    {
        UiView score = ViewDelegate.Instance.GetWindow(View.Window.Score);
        score.SetArgs(Main.Instance.googleSheetController.SheetData.GetLocValue("score_window_title"), _score.ToString());
        ViewDelegate.Instance.AddSubview(score);
    }

    /// <summary>
    /// Called directly or, after RestartGame, from OnLevelLoadComplete. Clearing _restartAction
    /// stops later level loads from starting a game on their own. The first wave always has 3
    /// arrows.
    /// </summary>
    public void StartGame()
    {
        IsGameMode = true;

        if (_isSequenceShowing)
        {
            _isSequenceShowing = false;
        }

        _restartAction = null;
        GenerateConditionCommands(3, "Ready");

        if (!musicSource.isPlaying)
        {
            musicSource.Play();
        }
    }

    /// <summary>
    /// Resets the round, then defers StartGame until the reload reports completion.
    /// restart_level_count is a lifetime count, and Tireless is reported when it becomes exactly
    /// 150.
    /// </summary>
    public void RestartGame()
    {
        _commands.Clear();
        _targetCommand.Clear();
        _currentSequence = null;
        _isFirstCommandExecuted = false;
        _isExecuteLock = false;
        _wave = 1;
        _score = 0;
        _deathCount = 0;
        gameUI.scoreLabel.SetText(_score.ToString());
        gameUI.scoreLabel.AnimationManager.PlayAnimation(0f, 0);

        _restartAction = StartGame;
        LevelManager.Instance.Load(LevelManager.Instance.CurrentLevel, OnLevelLoadComplete);

        int count = PlayerPrefs.GetInt("restart_level_count");
        count++;
        PlayerPrefs.SetInt("restart_level_count", count);

        if(count == GoogleConst.AchievementTarget.Tireless)
        {
            Main.Instance.googlePlayController.ReportAchievementProgress(GoogleConst.Achievement.Tireless, 100.0f);
        }
    }

    /// <summary>
    /// Ends the round. The score label switches to the lifetime total, the current level reloads,
    /// and progress is saved to the cloud under "fortune_memory".
    /// </summary>
    public void BackToMainMenu()
    {
        musicSource.Pause();
        IsGameMode = false;
        _commands.Clear();
        _targetCommand.Clear();
        _currentSequence = null;
        _isFirstCommandExecuted = false;
        _isExecuteLock = false;
        _score = 0;
        _wave = 1;
        _deathCount = 0;
        gameUI.scoreLabel.SetText(PlayerPrefs.GetInt("score").ToString());
        gameUI.scoreLabel.AnimationManager.PlayAnimation(0f, 0);

        LevelManager.Instance.Load(LevelManager.Instance.CurrentLevel, OnLevelLoadComplete);
        gameUI.mainBtnConroller.ComeFromLevel();
        Main.Instance.cloudDelegate.SaveToCloud("fortune_memory");
    }

    public int GetDeathCount()
    {
        return _deathCount;
    }

    /// <summary>
    /// Stops the showing sequence and blocks input before taking the shared menu path.
    /// </summary>
    public void EndLevelByBackButton()
    {
        _isSequenceShowing = true;
        StopCoroutine(_currentSequence);
        BackToMainMenu();
    }
}

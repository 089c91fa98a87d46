/*
 * Backs one location button. It shows either the unlock cost or the stored best score for its
 * Level, and on press it either offers to buy the location or loads it. Locked state is the
 * PlayerPrefs int keyed by the level name, where 0 means locked, and Construction is always
 * treated as open. Buying spends the shared "score" total, sets the flag, increments the
 * unlocked-location counter, loads the level and records analytics.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;
using BrivaVik.Utils;

public class LevelLoader : MonoBehaviour
{
    [SerializeField]
    private Level level;

    [SerializeField]
    private int pointsToUnlock;

    [SerializeField]
    private Text unlockText;

    /// <summary>
    /// Mirrors PlayerPrefs[level name]: 0 means locked and 1 means bought.
    /// </summary>
    private int _isLocked;

    private void Awake()
    {
        RefreshLevelData();
    }

    private void OnEnable()
    {
        RefreshLevelData();
    }

    public void LoadLevel()
    {
        // A locked location with too few points does nothing: no window opens and no level loads.
        // For example, with a cost of 300 and a total of 250, nothing happens.
        if (_isLocked == 0 && level != Level.Construction)
        {
            if (IsEnoughPoints())
            {
                var confirmView = ViewDelegate.Instance.GetWindow(View.Window.Confirm);

                string description = Main.Instance.googleSheetController.SheetData.GetLocValue("buy_window_description").ReplaceHashtag(gameObject.name);

                confirmView.SetArgs(
                    Main.Instance.googleSheetController.SheetData.GetLocValue("buy_window_title"),
                    description,
                    Main.Instance.googleSheetController.SheetData.GetLocValue("buy_window_cancel_btn"),
                    Main.Instance.googleSheetController.SheetData.GetLocValue("buy_window_confirm_btn"),
                    new System.Action(OnCancelClick),
                    new System.Action(OnConfirmClick));
                ViewDelegate.Instance.AddSubview(confirmView);
            }
        }
        else
        {
            // An open location loads directly, and OnLevelLoadComplete rebinds the finish. The
            // analytics event records the level name.
            LevelManager.Instance.Load(level, GameController.Instance.OnLevelLoadComplete);
            GameController.Instance.gameUI.mainBtnConroller.OnLocationBack();

            //Analytics location
            string eventName = "location";
            var eventValues = new Dictionary<string, object>();
            eventValues.Add("name", level.ToString());
            Analytics.CustomEvent(eventName, eventValues);
        }
    }

    private void RefreshLevelData()
    {
        // Runs on Awake and on every OnEnable, so a purchase or a new best score shows when the
        // panel reappears. A missing key reads as 0, so every level except Construction starts out
        // locked.
        _isLocked = PlayerPrefs.GetInt(level.ToString());
        
        if (unlockText != null)
        {
            if (_isLocked == 0 && level != Level.Construction)
            {
                unlockText.text = pointsToUnlock.ToString() + " " + Main.Instance.googleSheetController.SheetData.GetLocValue("unlock_location");
            }
            else
            {
                unlockText.text = Main.Instance.googleSheetController.SheetData.GetLocValue("location_best_score") + " " + PlayerPrefs.GetInt("best_score_" + level.ToString());
            }
        }
    }

    private bool IsEnoughPoints()
    {
        return PlayerPrefs.GetInt("score") >= pointsToUnlock;
    }

    private void OnCancelClick()
    {
    }

    private void OnConfirmClick()
    {
        // The cost is subtracted from the total read at confirm time; IsEnoughPoints was checked
        // when the window opened. For example, a total of 500 and a cost of 300 leaves 200, which
        // is both stored and shown.
        int score = PlayerPrefs.GetInt("score") - pointsToUnlock;
        GameController.Instance.gameUI.scoreLabel.SetText(score.ToString());
        GameController.Instance.gameUI.scoreLabel.AnimationManager.PlayAnimation(0f, 0);
        PlayerPrefs.SetInt("score", score);
        PlayerPrefs.SetInt(level.ToString(), 1);
        // A missing counter reads as 0, so the first purchase stores 1.
        int unlocked = PlayerPrefs.GetInt("unlocked_locations");
        int locationToUnlock = unlocked + 1;
        PlayerPrefs.SetInt("unlocked_locations", locationToUnlock);
        _isLocked = 1;
        LevelManager.Instance.Load(level, GameController.Instance.OnLevelLoadComplete);
        unlockText.text = Main.Instance.googleSheetController.SheetData.GetLocValue("location_best_score") + " " + PlayerPrefs.GetInt("best_score_" + level.ToString());
        GameController.Instance.gameUI.mainBtnConroller.OnLocationBack();

        // Researcher is granted only when the counter hits exactly its target. Construction is
        // never counted here.
        if (locationToUnlock == GoogleConst.AchievementTarget.Researcher)
        {
            Main.Instance.googlePlayController.ReportAchievementProgress(GoogleConst.Achievement.Researcher, 100.0f);
        }

        //Analytics location
        string eventName = "unlock_location";
        var eventValues = new Dictionary<string, object>();
        eventValues.Add("location", level.ToString());
        Analytics.CustomEvent(eventName, eventValues);

        Main.Instance.cloudDelegate.SaveToCloud("fortune_memory");
    }
}

// Stand-ins for the TextFx text-animation package, Unity Analytics, Google Play Games and its cloud
// save. Each prints what it is asked to show, send, report or save.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace TextFx
{
    public class TextFxUGUI : MonoBehaviour
    {
        public string text;

        /// <summary>
        /// The stand-in plays a text's animation on the text itself.
        /// </summary>
        public TextFxUGUI AnimationManager { get { return this; } }

        public void SetText(string value)
        {
            text = value;
        }

        public void PlayAnimation(float delay, int animationIndex)
        {
            Console.WriteLine(gameObject.name + ": " + text);
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("analytics: " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
        }
    }
}

public class GooglePlayController : MonoBehaviour
{
    public readonly List<string> reports = new List<string>();

    public void ReportAchievementProgress(string achievementId, float progress)
    {
        Report("achievement: " + achievementId + " " + progress + "%");
    }

    public void ReportLeaderboardScore(int score, string leaderboardId)
    {
        Report("leaderboard: " + leaderboardId + " " + score);
    }

    private void Report(string report)
    {
        reports.Add(report);
        Console.WriteLine(report);
    }
}

/// <summary>
/// The cloud is the folder "cloud" beside the PlayerPrefs file.
/// </summary>
public class CloudDelegate : MonoBehaviour
{
    public void SaveToCloud(string saveName)
    {
        string folder = Path.Combine(Path.GetDirectoryName(PlayerPrefs.path), "cloud");
        Directory.CreateDirectory(folder);
        PlayerPrefs.Save(Path.Combine(folder, saveName));
        Console.WriteLine("cloud save: " + saveName);
    }
}

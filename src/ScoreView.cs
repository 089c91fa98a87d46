using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The window after a lost run. Args: title, score.
/// </summary>
public class ScoreView : UiView
{
    [SerializeField]
    private Text title;

    [SerializeField]
    private Text score;

    [SerializeField]
    private Button restartBtn;

    [SerializeField]
    private Button menuBtn;

    protected override void Init()
    {
        title.text = (string)Args[0];
        score.text = (string)Args[1];
        restartBtn.onClick.AddListener(OnRestartClick);
        menuBtn.onClick.AddListener(OnMenuClick);
    }

    private void OnRestartClick()
    {
        ViewDelegate.Instance.RemoveSubview(this);
        GameController.Instance.RestartGame();
    }

    private void OnMenuClick()
    {
        ViewDelegate.Instance.RemoveSubview(this);
        GameController.Instance.BackToMainMenu();
    }
}

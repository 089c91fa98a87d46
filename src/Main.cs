using UnityEngine;

/// <summary>
/// Holds the services of the game and handles the back key.
/// </summary>
public class Main : MonoBehaviour
{
    public GooglePlayController googlePlayController;
    public GoogleSheetController googleSheetController;
    public CloudDelegate cloudDelegate;
    /// <summary>
    /// False while a window is open.
    /// </summary>
    public bool isEnableExit = true;

    private static Main _instance;

    public static Main Instance { get { return _instance; } }

    private void Awake()
    {
        _instance = this;
        googleSheetController.LoadData();
        googleSheetController.SetLanguage(Application.systemLanguage.ToString());
    }

    private void Update()
    {
        // The back key ends a run, unless a window is open.
        if (Input.GetKeyDown(KeyCode.Escape) && isEnableExit && GameController.Instance.IsGameMode)
        {
            GameController.Instance.EndLevelByBackButton();
        }
    }
}

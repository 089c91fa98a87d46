using UnityEngine;

/// <summary>
/// Puts the chosen level on stage.
/// </summary>
public class LevelManager : MonoBehaviour
{
    [SerializeField]
    private GameObject[] levels;    //Level prefabs, in the order of Level

    private static LevelManager _instance;
    private GameObject _levelOnStage;

    public static LevelManager Instance { get { return _instance; } }

    public Level CurrentLevel { get; private set; }

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Replaces the level on stage with a fresh copy of the given one, then calls onComplete.
    /// </summary>
    public void Load(Level level, System.Action onComplete)
    {
        if (_levelOnStage != null)
        {
            Destroy(_levelOnStage);
        }

        _levelOnStage = Instantiate(levels[(int)level]);
        CurrentLevel = level;
        onComplete();
    }
}

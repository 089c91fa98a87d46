using UnityEngine;

/// <summary>
/// Set camera size, depending on the screen resolution
/// </summary>
public class CameraScaler : MonoBehaviour
{
    private const int PixelsPerUnit = 100;    //Expected pixels per unit. The value is presented in Slice class too (it uses when creating part for each trajectory)

    [SerializeField]
    private int _targetWidth;

    private void Awake()
    {
        // Half the screen height in world units keeps _targetWidth pixels across the screen. For
        // example, 1080 * 1920 / 1080 * 0.5 / 100 gives 9.6.
        Camera.main.orthographicSize = (_targetWidth * (float)Screen.height / Screen.width * 0.5f) / PixelsPerUnit;
    }
}

using UnityEngine;

/// <summary>
/// The tutorial hint, shown until the first move.
/// </summary>
public class TutorialController : MonoBehaviour
{
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}

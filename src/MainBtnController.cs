using UnityEngine;

/// <summary>
/// Switches between the main menu and the Locations panel.
/// </summary>
public class MainBtnController : MonoBehaviour
{
    [SerializeField]
    private GameObject mainMenu;

    [SerializeField]
    private GameObject locationsPanel;

    public void OnLocationBack()
    {
        locationsPanel.SetActive(false);
        mainMenu.SetActive(true);
    }

    public void ComeFromLevel()
    {
        mainMenu.SetActive(true);
    }
}

using UnityEngine;

/// <summary>
/// Opens and closes the windows.
/// </summary>
public class ViewDelegate : MonoBehaviour
{
    [SerializeField]
    private UiView[] windows;   //Window prefabs, in the order of View.Window

    private static ViewDelegate _instance;

    public static ViewDelegate Instance { get { return _instance; } }

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Returns a fresh copy of the window, hidden until AddSubview, so that its Args can be set.
    /// </summary>
    public UiView GetWindow(View.Window window)
    {
        UiView view = Instantiate(windows[(int)window]);
        view.gameObject.SetActive(false);
        return view;
    }

    public void AddSubview(UiView view)
    {
        view.transform.parent = transform;
        view.gameObject.SetActive(true);
        Main.Instance.isEnableExit = false;
    }

    public void RemoveSubview(UiView view)
    {
        Destroy(view.gameObject);
        Main.Instance.isEnableExit = true;
    }
}

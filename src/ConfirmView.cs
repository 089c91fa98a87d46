using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A question with two answers. Args: title, description, cancel label, confirm label, cancel
/// action, confirm action.
/// </summary>
public class ConfirmView : UiView
{
    [SerializeField]
    private Text title;

    [SerializeField]
    private Text description;

    [SerializeField]
    private Button cancelBtn;

    [SerializeField]
    private Button confirmBtn;

    protected override void Init()
    {
        title.text = (string)Args[0];
        description.text = (string)Args[1];
        cancelBtn.GetComponent<Text>().text = (string)Args[2];
        confirmBtn.GetComponent<Text>().text = (string)Args[3];
        cancelBtn.onClick.AddListener(OnCancelClick);
        confirmBtn.onClick.AddListener(OnConfirmClick);
    }

    private void OnCancelClick()
    {
        ViewDelegate.Instance.RemoveSubview(this);
        ((System.Action)Args[4])();
    }

    private void OnConfirmClick()
    {
        ViewDelegate.Instance.RemoveSubview(this);
        ((System.Action)Args[5])();
    }
}

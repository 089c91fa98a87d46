/*
 * Holds the scene's game UI references. ShowArrow activates one of four arrow labels and replays
 * its first animation, and ShowDelayText does the same for the banner with new text.
 * GameController calls both while a sequence is showing, and it also uses scoreLabel, scoreUpSound
 * and tutorialController directly.
 */
using TextFx;
using UnityEngine;

public class GameUIController : MonoBehaviour
{
    public TextFxUGUI scoreLabel;
    public MainBtnController mainBtnConroller;
    public TutorialController tutorialController;

    [Header("Arrows")]
    public TextFxUGUI leftArrow;
    public TextFxUGUI rightArrow;
    public TextFxUGUI upArrow;
    public TextFxUGUI downArrow;
    public TextFxUGUI delayText;
    public AudioSource scoreUpSound;

    /// <summary>
    /// This method only activates and animates an arrow. An Arrow value outside the four cases
    /// shows nothing.
    /// </summary>
    public void ShowArrow(Arrow arrow)
    {
        switch (arrow)
        {
            case Arrow.Left:
                leftArrow.gameObject.SetActive(true);
                leftArrow.AnimationManager.PlayAnimation(0f, 0);
                break;
            case Arrow.Right:
                rightArrow.gameObject.SetActive(true);
                rightArrow.AnimationManager.PlayAnimation(0f, 0);
                break;
            case Arrow.Up:
                upArrow.gameObject.SetActive(true);
                upArrow.AnimationManager.PlayAnimation(0f, 0);
                break;
            case Arrow.Down:
                downArrow.gameObject.SetActive(true);
                downArrow.AnimationManager.PlayAnimation(0f, 0);
                break;
        }
    }

    public void ShowDelayText(string text)
    {
        delayText.gameObject.SetActive(true);
        delayText.SetText(text);
        delayText.AnimationManager.PlayAnimation(0f, 0);
    }
}

/*
 * Toggles all app audio through AudioListener.volume, between 0 and 1, on each click and swaps the
 * icon to match. The state starts as sound on and lives only in memory.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundBtn : MonoBehaviour
{
    [SerializeField]
    private Image icon;

    [SerializeField]
    private Sprite onState;

    [SerializeField]
    private Sprite offState;

    private Button _btn;
    private bool _isSoundOff;

    private void Awake()
    {
        _btn = GetComponent<Button>();
        _btn.onClick.AddListener(OnSoundBtnClick);
    }

    private void OnSoundBtnClick()
    {
        _isSoundOff = !_isSoundOff;

        if (_isSoundOff)
        {
            icon.sprite = offState;
            AudioListener.volume = 0;
        }
        else
        {
            icon.sprite = onState;
            AudioListener.volume = 1;
        }
    }
}

// Stand-in for Unity's UI: a Text prints what it is given, an Image the sprite it is given, and a
// Button runs its listeners when it is clicked.
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        private string _text;

        public string text
        {
            get { return _text; }
            set
            {
                _text = value;
                Console.WriteLine(gameObject.name + ": " + value);
            }
        }
    }

    public class Image : MonoBehaviour
    {
        private Sprite _sprite;

        public Sprite sprite
        {
            get { return _sprite; }
            set
            {
                _sprite = value;
                Console.WriteLine(gameObject.name + ": " + value.name);
            }
        }
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent
        {
            private Action _listeners;

            public void AddListener(Action call)
            {
                _listeners += call;
            }

            public void Invoke()
            {
                if (_listeners != null) _listeners();
            }
        }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }
}

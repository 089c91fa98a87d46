using UnityEngine;

/// <summary>
/// Turns a drag of the first touch into a swipe in one of four directions.
/// </summary>
public class SwipeRecognizer : MonoBehaviour
{
    public enum Direction { Left, Right, Up, Down }

    public static event System.Action<Direction> Swipe;

    [SerializeField]
    private float minSwipeLength = 100f;  //In pixels

    private Vector2 _beganPosition;

    private void Update()
    {
        if (Input.touchCount == 0) return;

        Touch touch = Input.GetTouch(0);
        if (touch.phase == TouchPhase.Began)
        {
            _beganPosition = touch.position;
        }
        else if (touch.phase == TouchPhase.Ended)
        {
            Vector2 drag = touch.position - _beganPosition;
            if (drag.magnitude <= minSwipeLength || Swipe == null) return;

            // The longer axis gives the direction. Screen y grows upwards.
            if (Mathf.Abs(drag.x) > Mathf.Abs(drag.y))
            {
                Swipe(drag.x > 0 ? Direction.Right : Direction.Left);
            }
            else
            {
                Swipe(drag.y > 0 ? Direction.Up : Direction.Down);
            }
        }
    }
}

/*
 * Moves the attached TrailRenderer's object to the pointer's world position each frame while
 * keeping its own z. With touch it jumps only when the first touch begins. With the mouse it
 * follows continuously while the left button is held, and MouseHandle runs second, so it wins in
 * any frame where both apply.
 */
using UnityEngine;

[RequireComponent(typeof(TrailRenderer))]
public class TrailHandler : MonoBehaviour
{
    private TrailRenderer _trailRenderer;

    private void Awake()
    {
        _trailRenderer = GetComponent<TrailRenderer>();
    }

    private void Update()
    {
        TouchHandle();
        MouseHandle();
    }

    private void TouchHandle()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                Vector3 pos = Camera.main.ScreenToWorldPoint(touch.position);
                _trailRenderer.transform.position = new Vector3(pos.x, pos.y, _trailRenderer.transform.position.z);
            }
        }
    }

    private void MouseHandle()
    {
        // The trail follows the pointer while its button is held.
        if (Input.GetMouseButton(0))
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            _trailRenderer.transform.position = new Vector3(pos.x, pos.y, _trailRenderer.transform.position.z);
        }
    }
}

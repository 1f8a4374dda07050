using UnityEngine;

/// <summary>
/// SwipeLeft and SwipeRight are true for the one frame in which a press (mouse or first touch)
/// dragged further than deadZone and was released.
/// </summary>
public class Swipe_Mechanics : MonoBehaviour
{
    public float deadZone = 100;
    private bool swipeLeft, swipeRight, isDragging;
    private Vector2 startPosition;

    public bool SwipeLeft { get { return swipeLeft; } }
    public bool SwipeRight { get { return swipeRight; } }

    void Update()
    {
        swipeLeft = swipeRight = false;
        Vector2 position = Input.mousePosition;
        bool pressed = Input.GetMouseButtonDown(0);
        bool released = Input.GetMouseButtonUp(0);
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            position = touch.position;
            pressed = touch.phase == TouchPhase.Began;
            released = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
        }

        if (pressed)
        {
            isDragging = true;
            startPosition = position;
        }
        else if (released && isDragging)
        {
            isDragging = false;
            float drag = position.x - startPosition.x;
            swipeLeft = drag < -deadZone;
            swipeRight = drag > deadZone;
        }
    }
}

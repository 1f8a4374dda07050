using UnityEngine;

/// <summary>
/// SwipeLeft and SwipeRight are true for the one frame in which a press dragged further than
/// deadZone and was released. On a phone the engine reports the first touch as the mouse.
/// </summary>
public class Swipe_Mechanics : MonoBehaviour
{
    public float deadZone = 100;
    private bool swipeLeft, swipeRight, isDragging;
    private Vector3 startPosition;

    public bool SwipeLeft { get { return swipeLeft; } }
    public bool SwipeRight { get { return swipeRight; } }

    void Update()
    {
        swipeLeft = swipeRight = false;
        if (Input.GetMouseButtonDown(0))
        {
            isDragging = true;
            startPosition = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0) && isDragging)
        {
            isDragging = false;
            float drag = Input.mousePosition.x - startPosition.x;
            swipeLeft = drag < -deadZone;
            swipeRight = drag > deadZone;
        }
    }
}

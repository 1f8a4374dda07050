using UnityEngine;

public class BoomerangRotate : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // 10 degrees per frame, so spin speed depends on frame rate.
        transform.Rotate(0, -10, 0);
    }
}

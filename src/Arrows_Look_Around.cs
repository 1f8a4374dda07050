using UnityEngine;

public class Arrows_Look_Around : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns 5 degrees per frame while "down" is held, so speed depends on frame rate.
        if (Input.GetButton("down"))
        {
            transform.Rotate(0, -5, 0);
        }
    }
}

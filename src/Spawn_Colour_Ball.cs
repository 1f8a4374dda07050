/*
 * Spawns a single colour_ball at this object's position plus the offsets, with its rotation, in
 * the first Update after Start.
 */
using UnityEngine;

public class Spawn_Colour_Ball : MonoBehaviour
{
    public GameObject colour_ball;

    public float y_offset;
    public float x_offset;
    public float z_offset;
    bool spawned;
    // Update is called once per frame

    private void Update()
    {
        // The offsets are in world axes and do not turn with this object.
        Vector3 offset = new Vector3(x_offset, y_offset, z_offset);
        if (spawned == false)
        {
            Instantiate(colour_ball, transform.position + offset, transform.rotation);
            spawned = true;
        }
    }
    private void Start()
    {
        spawned = false;
    }
}

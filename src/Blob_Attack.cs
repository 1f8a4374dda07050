/*
 * Attacker whose attack spawns one blob ball blob_ball_offset above itself, facing its own
 * direction.
 */
using UnityEngine;

public class Blob_Attack : Attack_Attackables
{
    public GameObject blob_ball;
    public float blob_ball_offset;
   
    public override void Attack()
    {
        Vector3 position_add = new Vector3(0, blob_ball_offset, 0);
        Instantiate(blob_ball, transform.position + position_add, transform.rotation);
    }
}

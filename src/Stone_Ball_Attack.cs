/*
 * Each time a trigger is entered, deals damage to an object tagged Attackable if it has
 * Attackable_Health.
 */
using UnityEngine;

public class Stone_Ball_Attack : MonoBehaviour
{
    Rigidbody rigid;

    public float damage;

    //Where the magic happens - damages attackables the stone touches
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Attackable")
        {
            // The null check skips tagged objects that have no Attackable_Health.
            Attackable_Health health = other.transform.GetComponent<Attackable_Health>();

            if (health != null)
            {
                health.TakeDamage(damage);
            }
        }
    }
}

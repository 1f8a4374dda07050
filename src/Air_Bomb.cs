/*
 * Explosion area effect that plays an explosion sound on start and destroys itself after lifeTime
 * seconds. Every physics step it damages enemies and heals attacked objects that overlap a sphere
 * sized by its own SphereCollider radius.
 */
using UnityEngine;

public class Air_Bomb : MonoBehaviour
{

    public float lifeTime;
    public float damage;
    // Start is called before the first frame update
    public virtual void Start()
    {
        FindObjectOfType<AudioManager>().Play("Explosion");
        Destroy(gameObject, lifeTime);
    }

    protected Collider[] AirBombEffect(Vector3 center, float radius)
    {
        return Physics.OverlapSphere(center, radius);
    }

    public virtual void FixedUpdate()
    {
        Collider[] enemies = AirBombEffect(transform.position, GetComponent<SphereCollider>().radius);
        foreach(Collider enemy in enemies)
        {
            // This runs every FixedUpdate, so an object inside the sphere is hit once per physics
            // step for the bomb's whole lifetime, not once per bomb.
            if (enemy.gameObject.tag == "Enemy" || enemy.gameObject.tag == "Mage")
            {
                Enemy_Health health = enemy.gameObject.GetComponent<Enemy_Health>();
                health.TakeDamage(damage);
            }
            else if (enemy.gameObject.tag == "Attacked")
            {
                Attackable_Health health = enemy.gameObject.GetComponent<Attackable_Health>();
                health.Heal(damage);
            }
        }
      
    }
}

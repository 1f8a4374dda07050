/*
 * Projectile pushed forward by a constant force each physics step until it enters an Attackable
 * object that has health. It then deals its damage, plays a splat effect and sound, and removes
 * itself; the splat is removed once its particles finish.
 */
using UnityEngine;

public class Blob_Ball_Attack : MonoBehaviour
{
    Rigidbody rigid;
    public float blob_force;
    public float damage;
    public GameObject blob_splat;
    // Start is called before the first frame update
    void Start()
    {
        rigid = GetComponent<Rigidbody>();
    }

   private void OnTriggerEnter(Collider other)
   {
        if (other.gameObject.tag == "Attackable")
        {
            Attackable_Health health = other.gameObject.transform.GetComponent<Attackable_Health>();
            if(health != null)
            {
                health.TakeDamage(damage);
                GameObject blob = Instantiate(blob_splat, transform.position, transform.rotation);
                ParticleSystem burst = blob.GetComponent<ParticleSystem>();
                FindObjectOfType<AudioManager>().Play("BlobSplat");
                burst.Play();
                Destroy(gameObject);
                float totalDuration = burst.duration + burst.startLifetime;
                Destroy(blob, totalDuration);
            }

        }
   }

    void FixedUpdate()
    {
       // Force is added on every step, so the ball keeps accelerating along its facing unless its
       // Rigidbody's drag balances the push.
       rigid.AddForce(transform.forward * blob_force);
    }
}

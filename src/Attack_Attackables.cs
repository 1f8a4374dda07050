/*
 * Base attacker behaviour. On start it may play its sound, then runs an endless coroutine that
 * casts a ray forward from a raised point every wait_time seconds. When the ray hits an
 * Attackable, it sets the attack animation, calls the overridable Attack and holds the animation
 * for attack_wait seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Attack_Attackables : MonoBehaviour
{
    public int attack_range;
    public float wait_time;
    public float attack_wait;
    public float attack_damage;
    protected Animator anim;
    public float position_offset;
    public string soundName;
    // Start is called before the first frame update
    public virtual void Start()
    {
        if (soundName != string.Empty)
        {
            // Random.Range with ints excludes the upper bound, so repeat is 0, 1 or 2 and the
            // sound plays on one start in three.
            int repeat = Random.Range(0, 3);
            if (repeat == 0)
            {
                FindObjectOfType<AudioManager>().Play(soundName);
            }
        }
        anim = GetComponent<Animator>();
        StartCoroutine(FireRay());
    }

    public virtual void Attack()
    {

    }

    IEnumerator FireRay()
    {
        while (true)
        {
            Vector3 position_add = new Vector3(0, position_offset, 0);
            yield return new WaitForSeconds(wait_time);
            Ray attack_ray = new Ray(this.transform.position + position_add, transform.forward);
           
            Debug.DrawRay(this.transform.position + position_add, transform.forward * attack_range);
            RaycastHit hit;
            if (Physics.Raycast(attack_ray, out hit, attack_range))
            {
                if (hit.collider.tag == "Attackable")
                {
                    anim.SetBool("isAttacking", true);
                    Attack();
                    yield return new WaitForSeconds(attack_wait);
                    anim.SetBool("isAttacking", false);
                }
            }
        }
        
    }
   
}

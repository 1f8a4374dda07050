/*
 * Limited-ammo gun that starts a firing loop each time it is enabled. While ammo remains, every
 * frame the fire button reports firing it spawns a random muzzle flash, plays the gun sound,
 * spends one round and casts a ray from the camera that damages enemies or heals attacked objects.
 * When ammo runs out, it re-enables the basic gun and disables its parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Automatic_Blaster : MonoBehaviour
{
    public float damage;
    public float range;
    public float wait_time;
    public int ammo;

    public GameObject[] muzzle_flash;
    public Camera player_cam;
    public float x_offset;
    public float z_offset;
    public GameObject basicGun;
    public GameObject FX_spawnner;
    public GameObject fireButtton;
    FireButton fireScript;

    public void OnEnable()
    {
        fireScript = fireButtton.GetComponent<FireButton>();
        StartCoroutine(Shoot());
    }

    IEnumerator Shoot()
    {
        while (ammo > 0)
        {
            if (fireScript.isFiring)
            {
                // Integer Random.Range excludes 3, so this picks one of the first three flashes;
                // muzzle_flash needs at least three entries.
                int randomFlash = Random.Range(0, 3);
                
                GameObject muzzle_flash_instance = Instantiate(muzzle_flash[randomFlash], FX_spawnner.transform.position, FX_spawnner.transform.rotation);
                ParticleSystem flash = muzzle_flash_instance.GetComponent<ParticleSystem>();
                FindObjectOfType<AudioManager>().Play("FirstGun");
                flash.Play();
                float totalDuration = flash.duration + flash.startLifetime;
                Destroy(muzzle_flash_instance, totalDuration);
                ammo -= 1;
                Debug.Log(ammo);

                RaycastHit hit;
                if (Physics.Raycast(player_cam.transform.position, player_cam.transform.forward, out hit, range))
                {
                    // Damage is a whole number from 3 up to one less than damage; for example,
                    // damage 10 gives 3 to 9.
                    int damageToDeal = Random.Range(3, (int)damage);
                    if (hit.collider.tag == "Enemy" || hit.collider.tag == "Mage")
                    {
                        Enemy_Health health = hit.collider.gameObject.GetComponent<Enemy_Health>();
                        health.TakeDamage(damageToDeal);
                    }
                    else if (hit.collider.tag == "Attacked")
                    {
                        Attackable_Health health = hit.collider.gameObject.GetComponent<Attackable_Health>();
                        health.Heal(damageToDeal);
                    }
                }

                fireScript.WaitFire();
                // A zero-second wait resumes on the next frame, so the button stays in its waiting
                // state for one frame before being reset.
                yield return new WaitForSeconds(0f);
                fireScript.ResetButton();
            }
            yield return new WaitForSeconds(0f);
        }
        if (ammo <= 0)
        {
            basicGun.SetActive(true);
            transform.parent.gameObject.SetActive(false);
            yield return new WaitForSeconds(0f);
        }
    }
}

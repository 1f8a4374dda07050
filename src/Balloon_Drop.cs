/*
 * On entering any trigger, spawns a bomb and a splash effect at its position, removes the balloon,
 * and schedules the splash for removal once its particles have finished playing.
 */
using UnityEngine;

public class Balloon_Drop : MonoBehaviour
{
    public GameObject splash;
    public GameObject bomb;

    private void OnTriggerEnter(Collider other)
    {
        Instantiate(bomb, transform.position, transform.rotation);
        GameObject blob = Instantiate(splash, transform.position, transform.rotation);
        ParticleSystem burst = blob.GetComponent<ParticleSystem>();
        burst.Play();
        Destroy(gameObject);
        float totalDuration = burst.duration + burst.startLifetime;
        Destroy(blob, totalDuration);
    }
}

using UnityEngine;

public class AnimationMovieEnemy : MonoBehaviour
{
    public float spawnTime;
    public GameObject[] enemies;
    // Start is called before the first frame update
    void Start()
    {
        // Invoked by name; all listed enemies appear at once after spawnTime.
        Invoke("Activate", spawnTime);
    }

    void Activate()
    {
        foreach(GameObject enemy in enemies)
        {
            enemy.SetActive(true);
        }
    }
}

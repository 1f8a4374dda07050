using UnityEngine;

public class BossSpawnner : MonoBehaviour
{
    public GameObject[] bosses;
    public int maxBoss;
    // Start is called before the first frame update
    void Start()
    {
        // Integer range excludes maxBoss: maxBoss 3 picks bosses[0] or bosses[1].
        int randInt = Random.Range(1, maxBoss);
        GameObject boss = bosses[randInt - 1];
        Instantiate(boss, transform.position, transform.rotation); 
        // The spawner removes itself five seconds after spawning the boss.
        Destroy(gameObject, 5f);
    }

   
}

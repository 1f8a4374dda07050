using UnityEngine;

public class Enemy_Health : MonoBehaviour
{
    public float health;

    // At zero or below the enemy is gone.
    public void TakeDamage(float amount)
    {
        health -= amount;
        if (health <= 0)
        {
            Destroy(gameObject);
        }
    }
}

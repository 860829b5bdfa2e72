/*
 * Enemy health starts at 100; each TakeDamage subtracts, and zero or below sets isDead.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    public int currentHealth = 100;
    public bool isDead;

    public void TakeDamage (int amount, Vector3 hitPoint)
    {
        currentHealth -= amount;
        if (currentHealth <= 0)
        {
            isDead = true;
        }
    }
}

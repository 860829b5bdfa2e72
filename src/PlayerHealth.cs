/*
 * Player health starts at 100 and alive; the tests set both fields directly.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    public int currentHealth = 100;
    public bool isDead;
}

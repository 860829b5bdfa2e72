/*
 * One static game-over flag that the tests set and reset between runs.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public static bool GameOver;
}

/*
 * One static pause flag; Main and the tests set it, and Load clears it.
 */
using UnityEngine;

public class GamePlayUIController : MonoBehaviour
{
    public static bool isPaused;
}

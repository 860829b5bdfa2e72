/*
 * Turns the player toward the camera's heading and cancels shooting on pause or game over,
 * resetting the delay that playerGunShooting counts up before its first shot.
 */
using UnityEngine;
using Invector.CharacterController;
using UnityStandardAssets.CrossPlatformInput;

public class rotateWithCamera : MonoBehaviour
{
    GameObject cam;
    vThirdPersonController controller;
    Animator anim;
    public float delay;

    void Start()
    {
        cam = Camera.main.gameObject;
        controller = GetComponent<vThirdPersonController>();
    }

    void Update()
    {
        if (!controller)
        {
            controller = GetComponent<vThirdPersonController>();
        }
        if (!anim)
        {
            anim = GetComponent<Animator>();
        }
        // Only while there is no movement input, yaw slerps toward the camera's yaw by 20 ×
        // fixedDeltaTime per frame, which is 0.4 at a 0.02 step.
        if (controller.input.x == 0 && controller.input.y == 0)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(new Vector3(0, cam.transform.rotation.eulerAngles.y, 0)), 20 * Time.fixedDeltaTime);
        }

        // Releasing LT and clearing Shoot stops fire in both playerGunShooting methods.
        if (GamePlayUIController.isPaused || EnemyManager.GameOver)
        {
            Debug.Log("Paused");
            CrossPlatformInputManager.SetButtonUp("LT");
            anim.SetBool("Shoot", false);
            delay = 0;
        }
    }
}

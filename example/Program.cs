/*
 * Builds a player, camera, gun and enemy in GameObject's scene list and drives them by sending
 * Unity's message names to every object. BuildScene clears the list, adds all components, then
 * sends Awake and Start; each Frame sends FixedUpdate then Update. Main holds LT for twenty
 * frames, prints the results, then pauses for one frame and prints whether LT and Shoot are still
 * set.
 */
using System;
using Invector.CharacterController;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

// Does Unity's part: lays out the scene and sends the scripts' messages.
public static class Program
{
    /// <summary>
    /// Rebuilt by every BuildScene; the tests read them through using static.
    /// </summary>
    public static GameObject player, mainCamera, gun, enemy;

    public static void BuildScene()
    {
        // Clearing first stops objects from an earlier build from receiving later messages.
        GameObject.scene.Clear();
        player = new GameObject("Player") { tag = "Player" };
        // Yaw 90 turns the starting forward from +z to +x.
        player.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        player.AddComponent<Animator>();
        player.AddComponent<PlayerHealth>();
        player.AddComponent<vThirdPersonController>();
        player.AddComponent<rotateWithCamera>();
        mainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
        mainCamera.transform.position = new Vector3(0, 2, -5);
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<v3rdPersonCamera>();
        gun = new GameObject("Gun");
        gun.transform.position = new Vector3(0.5f, 1, 0);
        gun.AddComponent<ParticleSystem>();
        gun.AddComponent<LineRenderer>();
        gun.AddComponent<AudioSource>();
        gun.AddComponent<Light>();
        // All components, this touch pad included, are in place before Awake and Start are sent.
        gun.AddComponent<playerGunShooting>().touchPad = new GameObject("TouchPad").AddComponent<TouchPad>();
        // Layer 1 is Shootable in LayerMask.layers.
        enemy = new GameObject("Enemy") { tag = "Enemy", layer = 1 };
        enemy.transform.position = new Vector3(0, 2, 10);
        enemy.AddComponent<Collider>();
        enemy.AddComponent<EnemyHealth>();
        enemy.AddComponent<rotateToTargetEnemy>();
        Send("Awake");
        Send("Start");
    }

    public static void Frame()
    {
        Send("FixedUpdate");
        Send("Update");
    }

    static void Send(string message)
    {
        // Iterating a copy lets a handler add objects without breaking the loop.
        foreach (GameObject g in GameObject.scene.ToArray())
        {
            g.SendMessage(message);
        }
    }

    static void Main()
    {
        BuildScene();
        CrossPlatformInputManager.SetButtonDown("LT");
        for (int i = 0; i < 20; i++)
        {
            Frame();
        }
        TouchPad pad = gun.GetComponent<playerGunShooting>().touchPad;
        v3rdPersonCamera view = mainCamera.GetComponent<v3rdPersonCamera>();
        Console.WriteLine("Enemy health: " + enemy.GetComponent<EnemyHealth>().currentHealth);
        Console.WriteLine("Gun line ends at " + gun.GetComponent<LineRenderer>().GetPosition(1));
        Console.WriteLine($"Sensitivity: touch pad {pad.Xsensitivity}, {pad.Ysensitivity}; camera {view.xMouseSensitivity}, {view.yMouseSensitivity}");
        Console.WriteLine($"Player faces {player.transform.forward}, enemy faces {enemy.transform.forward}");
        GamePlayUIController.isPaused = true;
        Frame();
        Console.WriteLine($"Paused: LT held {CrossPlatformInputManager.GetButton("LT")}, Shoot {player.GetComponent<Animator>().GetBool("Shoot")}");
    }
}

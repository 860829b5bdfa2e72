/*
 * Checks the scripts through the scene that BuildScene makes: each test sets LT, axes, touches or
 * flags, runs Frames, then asserts health, the gun line, Animator flags, facings or aim values.
 * xUnit builds a new instance per test, so the constructor's Load first resets the static input
 * and game flags that outlive the scene.
 */
using System;
using Invector.CharacterController;
using UnityEngine;
using Xunit;
using static Program;
using static UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager;

// One class: the stand-ins hold static state.
public class SceneTests
{
    EnemyHealth enemyHealth;
    LineRenderer line;
    Animator anim;
    playerGunShooting shooting;

    public SceneTests() => Load();

    void Load()
    {
        SetButtonUp("LT");
        SetAxis("Vertical", 0);
        GamePlayUIController.isPaused = EnemyManager.GameOver = false;
        Input.touchCount = 0;
        Time.timeScale = 1;
        // BuildScene replaces every object, so the fields below are re-read after each Load.
        BuildScene();
        // The player's own collider, not Shootable.
        player.AddComponent<Collider>().transform.position = new Vector3(0, 2, 0);
        enemyHealth = enemy.GetComponent<EnemyHealth>();
        line = gun.GetComponent<LineRenderer>();
        anim = player.GetComponent<Animator>();
        shooting = gun.GetComponent<playerGunShooting>();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Frame();
        }
    }

    /// <summary>
    /// Both touch pad and both camera sensitivities must equal one value, alongside scroll speed
    /// and smoothing.
    /// </summary>
    void AssertAim(float sensitivity, float scrollSpeed, float smoothing)
    {
        v3rdPersonCamera view = mainCamera.GetComponent<v3rdPersonCamera>();
        Assert.Equal(new[] { sensitivity, sensitivity, sensitivity, sensitivity, scrollSpeed, smoothing },
            new[] { shooting.touchPad.Xsensitivity, shooting.touchPad.Ysensitivity, view.xMouseSensitivity, view.yMouseSensitivity, view.scrollSpeed, view.smoothCameraRotation });
    }

    [Fact]
    public void HoldingLTShootsTheEnemyInView()
    {
        SetButtonDown("LT");
        // The camera at (0,2,-5) faces the enemy head on; no shot is expected in seven frames, and
        // one 20-point shot on the eighth.
        Frames(7);
        Assert.Equal(100, enemyHealth.currentHealth);
        Frames(1);
        Assert.Equal(80, enemyHealth.currentHealth);
        Assert.True(line.enabled && gun.GetComponent<Light>().enabled && gun.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(gun.transform.position, line.GetPosition(0));
        // The near side of the enemy's 0.5-radius collider at z 10; the player's collider at z 0
        // is expected not to stop the line.
        Assert.Equal(new Vector3(0, 2, 9.5f), line.GetPosition(1));
        Frames(1);
        Assert.True(line.enabled);
        Frames(1);
        Assert.False(line.enabled || gun.GetComponent<Light>().enabled);
        enemyHealth.currentHealth = 20;
        // The next shot, due by frame 16, takes 20 to 0 and sets isDead.
        Frames(6);
        Assert.True(enemyHealth.isDead);
    }

    [Fact]
    public void LTDrivesTheAnimator()
    {
        SetButtonDown("LT");
        Frames(1);
        Assert.True(anim.GetBool("Shoot"));
        SetButtonUp("LT");
        Frames(1);
        Assert.False(anim.GetBool("Shoot"));
    }

    [Fact]
    public void AimAssistSlowsTheCameraOnAnEnemy()
    {
        Frames(1);
        AssertAim(0.1f, 0, 0);
        // Yaw 90 points the camera along +x, off the enemy, which restores full aim values.
        mainCamera.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        Frames(1);
        AssertAim(1, 1, 2);
    }

    [Fact]
    public void StillPlayerTurnsToTheCameraHeading()
    {
        vThirdPersonController controller = player.GetComponent<vThirdPersonController>();
        controller.input.x = 1;
        Frames(5);
        // The player keeps its starting +x facing under input, then turns to the camera's +z
        // within 30 still frames.
        Assert.Equal(1, player.transform.forward.x, 3);
        controller.input.x = 0;
        Frames(30);
        Assert.Equal(1, player.transform.forward.z, 3);
    }

    [Fact]
    public void PauseReleasesLTAndRestartsFirstDelay()
    {
        shooting.timeBetweenBullets = 0;
        shooting.firstDelay = 0.05f;
        SetButtonDown("LT");
        // At 0.02 s a frame, two frames (0.04 s) fall short of the 0.05 s first delay and the
        // third passes it, both here and after the pause.
        Frames(3);
        Assert.Equal(80, enemyHealth.currentHealth);
        GamePlayUIController.isPaused = true;
        Frames(1);
        // One paused frame releases LT, clears Shoot and zeroes the turn delay.
        Assert.False(GetButton("LT") || anim.GetBool("Shoot"));
        Assert.Equal(0, player.GetComponent<rotateWithCamera>().delay);
        GamePlayUIController.isPaused = false;
        SetButtonDown("LT");
        Frames(2);
        Assert.Equal(80, enemyHealth.currentHealth);
        Frames(1);
        Assert.Equal(60, enemyHealth.currentHealth);
    }

    [Fact]
    public void EnemyTurnsToFaceThePlayer()
    {
        player.transform.position = new Vector3(10, 2, 10);
        Frames(1);
        // The direction from (0,2,10) to the player at (10,2,10) is +x.
        Assert.Equal(1, enemy.transform.forward.x, 3);
    }

    [Fact]
    public void NoShotWhileDeadAtZeroHealthHitOrStopped()
    {
        PlayerHealth health = null;
        // The lambdas read health when called, so each acts on the PlayerHealth of the freshly
        // loaded scene.
        foreach (Action stop in new Action[] { () => health.isDead = true, () => health.currentHealth = 0,
            () => anim.SetBool("HitReaction", true), () => Time.timeScale = 0 })
        {
            Load();
            health = player.GetComponent<PlayerHealth>();
            stop();
            anim.SetBool("InAttack", true);
            SetButtonDown("LT");
            Frames(10);
            Assert.Equal(100, enemyHealth.currentHealth);
            // At 0 health InAttack stays set.
            Assert.Equal(health.currentHealth == 0, anim.GetBool("InAttack"));
        }
    }

    [Fact]
    public void MissOrHitWithoutEnemyHealthDealsNoDamage()
    {
        mainCamera.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        SetButtonDown("LT");
        Frames(8);
        // Facing +x, nothing is hit, and the line is expected to end at x 150.
        Assert.Equal(150, line.GetPosition(1).x, 3);
        mainCamera.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        // A Shootable wall without EnemyHealth stops the line at its near side, z 4.5, and leaves
        // full aim values.
        new GameObject("Wall") { layer = 1 }.AddComponent<Collider>().transform.position = new Vector3(0, 2, 5);
        Frames(8);
        Assert.Equal(new Vector3(0, 2, 4.5f), line.GetPosition(1));
        Assert.Equal(100, enemyHealth.currentHealth);
        AssertAim(1, 1, 2);
    }

    [Fact]
    public void TouchMovementAndGameOverResetTheAimAssistInOrder()
    {
        // With the pad's id set, one touch keeps the camera-on-enemy slowdown.
        shooting.touchPad.m_Id = 1;
        Input.touchCount = 1;
        Frames(1);
        AssertAim(0.1f, 0, 0);
        Input.touchCount = 2;
        Frames(1);
        AssertAim(1, 1, 2);
        Input.touchCount = 0;
        SetAxis("Vertical", -1);
        Frames(1);
        AssertAim(0.1f, 0, 0);
        SetAxis("Vertical", 1);
        Frames(1);
        AssertAim(0.1f, 0.05f, 2);
        // Game over restores full aim and releases the held LT within one frame.
        EnemyManager.GameOver = true;
        SetButtonDown("LT");
        Frames(1);
        AssertAim(1, 1, 2);
        Assert.False(GetButton("LT"));
    }
}

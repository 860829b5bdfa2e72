/*
 * Drives the player's hitscan gun. FixedUpdate turns the LT button into the Animator's Shoot
 * state. Update fires when that state allows it and the fire-rate timer has run out, and Shoot
 * then raycasts along the main camera's forward to damage an EnemyHealth and draw a tracer. Every
 * frame Update also casts the same ray to slow camera and touch-pad look while an Enemy-tagged
 * collider is under aim. The first-shot warm-up is counted in the player's rotateWithCamera.delay,
 * which that component zeroes on pause or game over.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class playerGunShooting : MonoBehaviour
{
    public int damagePerShot = 20;
    /// <summary>
    /// Minimum seconds between shots, compared against timer in Update; 0.15 allows at most about
    /// 6.7 shots per second.
    /// </summary>
    public float timeBetweenBullets = 0.15f;
    public float range = 100f;
    /// <summary>
    /// Seconds that the firing conditions must hold, counted in rotateWithCamera.delay, before the
    /// first shot goes off.
    /// </summary>
    public float firstDelay;

    public TouchPad touchPad;

    /// <summary>
    /// Seconds since the last shot; Update adds to it every frame and Shoot resets it to zero.
    /// </summary>
    float timer;
    float delay;
    Ray shootRay = new Ray();
    RaycastHit shootHit;
    int shootableMask;
    ParticleSystem gunParticles;
    LineRenderer gunLine;
    AudioSource gunAudio;
    Light gunLight;
    /// <summary>
    /// Fraction of timeBetweenBullets that the tracer and light stay on, so with defaults 0.15 ×
    /// 0.2 = 0.03 s.
    /// </summary>
    float effectsDisplayTime = 0.2f;

    Animator playerAnim;
    GameObject Player;
    PlayerHealth playerHealth;
    rotateWithCamera cam;
    v3rdPersonCamera mainCam;

    void Awake ()
    {
        // Needs an object tagged Player with Animator, PlayerHealth and rotateWithCamera, a main
        // camera with v3rdPersonCamera, and touchPad assigned in the Inspector. The last lines set
        // the default look values that Update restores.
        shootableMask = LayerMask.GetMask ("Shootable");
        gunParticles = GetComponent<ParticleSystem> ();
        gunLine = GetComponent<LineRenderer> ();
        gunAudio = GetComponent<AudioSource> ();
        gunLight = GetComponent<Light> ();
        Player = GameObject.FindGameObjectWithTag("Player");
        playerAnim = Player.GetComponent<Animator>();
        playerHealth = Player.GetComponent<PlayerHealth>();
        cam = Player.GetComponent<rotateWithCamera>();
        mainCam = Camera.main.gameObject.GetComponent<v3rdPersonCamera>();
        touchPad.Xsensitivity = 1;
        touchPad.Ysensitivity = 1;
        mainCam.xMouseSensitivity = 1;
        mainCam.yMouseSensitivity = 1;
        mainCam.scrollSpeed = 1;
        mainCam.smoothCameraRotation = 2;
    }

    /// <summary>
    /// While LT is held, the MeleeAttack trigger is set on every fixed step and Shoot is raised. On
    /// release, Shoot is lowered, which stops firing in Update.
    /// </summary>
    void FixedUpdate()
    {
        if (CrossPlatformInputManager.GetButton("LT") == true)
        {
            playerAnim.SetTrigger("MeleeAttack");
            if (playerAnim.GetBool("Shoot") == false)
            {
                playerAnim.SetBool("Shoot", true);
            }
        }
        else
        {
            if (playerAnim.GetBool("Shoot") == true)
            {
                playerAnim.SetBool("Shoot", false);
            }
        }
    }

    void Update ()
    {
        Debug.DrawRay(this.transform.position, this.transform.forward * 150, Color.green);
        Debug.DrawRay(Camera.main.ScreenToWorldPoint(new Vector3(0.5f, 0.5f)), Camera.main.transform.forward * 150, Color.red);

        timer += Time.deltaTime;

        if (playerHealth.currentHealth > 0)
        {
            
            Debug.Log("P1");
            // Fires only when an attack or shoot state is active, no hit reaction is playing, the
            // fire interval has passed, time isn't paused and the player is alive.
            if ((playerAnim.GetBool("InAttack") == true || playerAnim.GetBool("Shoot") == true)
                && playerAnim.GetBool("HitReaction") == false
                && timer >= timeBetweenBullets && Time.timeScale != 0 && playerHealth.isDead == false)
            {
                Debug.Log("P2");
                // Grows only while these conditions hold and is never reset here; rotateWithCamera
                // zeroes it on pause or game over.
                cam.delay += Time.deltaTime;
                if (cam.delay >= firstDelay)
                {
                    Debug.Log("P3");
                    Shoot();
                }
            }
            else
            {
                Debug.Log("P2 Else");
                // Any frame that fails the firing conditions clears InAttack.
                playerAnim.SetBool("InAttack", false);
            }
        }
        
        // Hides the tracer and light once the display time has passed since the last shot; the
        // particles are left running.
        if (timer >= timeBetweenBullets * effectsDisplayTime)
        {
            DisableEffects();
        }
        
        // Casts the same ray as Shoot on every frame. An Enemy-tagged hit drops look sensitivity
        // to 0.1 and stops scroll and smoothing; any other hit or a miss restores the defaults.
        shootRay.origin = Camera.main.ScreenToWorldPoint(new Vector3(0.5f, 0.5f));
        shootRay.direction = Camera.main.transform.forward;
        
        if (Physics.Raycast(shootRay, out shootHit, range, shootableMask)) {
            if (shootHit.collider.transform.tag == "Enemy")
            {
                Debug.Log("shootHit");
                touchPad.Xsensitivity = 0.1f;
                touchPad.Ysensitivity = 0.1f;
                mainCam.xMouseSensitivity = 0.1f;
                mainCam.yMouseSensitivity = 0.1f;
                mainCam.scrollSpeed = 0;
                mainCam.smoothCameraRotation = 0;
            }  
            else
            {
                touchPad.Xsensitivity = 1;
                touchPad.Ysensitivity = 1;
                mainCam.xMouseSensitivity = 1;
                mainCam.yMouseSensitivity = 1;
                mainCam.scrollSpeed = 1;
                mainCam.smoothCameraRotation = 2;
            }
        } else
        {
            touchPad.Xsensitivity = 1;
            touchPad.Ysensitivity = 1;
            mainCam.xMouseSensitivity = 1;
            mainCam.yMouseSensitivity = 1;
            mainCam.scrollSpeed = 1;
            mainCam.smoothCameraRotation = 2;
        }
        // The blocks below run after the aim check and override it: an active touch at the pad's
        // finger index restores defaults, positive Horizontal or Vertical input slows scroll to
        // 0.05, and game over restores every default.
        if (Input.touchCount >= touchPad.m_Id + 1 && touchPad.m_Id != -1)
        {
            touchPad.Xsensitivity = 1;
            touchPad.Ysensitivity = 1;
            mainCam.xMouseSensitivity = 1;
            mainCam.yMouseSensitivity = 1;
            mainCam.scrollSpeed = 1;
            mainCam.smoothCameraRotation = 2;
        }
        if (CrossPlatformInputManager.GetAxis("Horizontal") > 0 || CrossPlatformInputManager.GetAxis("Vertical") > 0)
        {
            Debug.Log("playerMove");
            mainCam.scrollSpeed = 0.05f;
            mainCam.smoothCameraRotation = 2;
        }
        if (EnemyManager.GameOver == true)
        {
            touchPad.Xsensitivity = 1;
            touchPad.Ysensitivity = 1;
            mainCam.xMouseSensitivity = 1;
            mainCam.yMouseSensitivity = 1;
            mainCam.scrollSpeed = 1;
            mainCam.smoothCameraRotation = 2;
        }
   }

    public void DisableEffects ()
    {
        gunLine.enabled = false;
        gunLight.enabled = false;
    }

    /// <summary>
    /// Restarts the fire timer and shows the sound, light and tracer starting at the gun. Damage
    /// applies only when the hit collider has an EnemyHealth, but the tracer ends at the hit point
    /// either way, or 150 units along the camera's forward on a miss.
    /// </summary>
    void Shoot ()
    {
        timer = 0f;

        gunAudio.Play ();
        gunLight.enabled = true;
        gunLine.enabled = true;
        gunLine.SetPosition (0, transform.position);

        shootRay.origin = Camera.main.ScreenToWorldPoint(new Vector3(0.5f, 0.5f));
        shootRay.direction = Camera.main.transform.forward;

        if (Physics.Raycast (shootRay, out shootHit, range, shootableMask))
        {
            EnemyHealth enemyHealth = shootHit.collider.GetComponent <EnemyHealth> ();

            if (enemyHealth != null)
            {
                enemyHealth.TakeDamage (damagePerShot, shootHit.point);
            }
            gunLine.SetPosition (1, shootHit.point);
        }
        else
        {
            gunLine.SetPosition(1, (Camera.main.ScreenToWorldPoint(new Vector3 (0.5f, 0.5f))) + Camera.main.transform.forward * 150);
        }
    }
}

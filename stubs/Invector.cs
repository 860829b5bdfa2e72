// A small replacement for Invector's third-person controller asset.
using UnityEngine;

namespace Invector.CharacterController
{
    public class vThirdPersonController : MonoBehaviour
    {
        public Vector2 input;
    }
}

public class v3rdPersonCamera : MonoBehaviour
{
    public float xMouseSensitivity, yMouseSensitivity, scrollSpeed, smoothCameraRotation;
}

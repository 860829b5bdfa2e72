// A plain stand-in for the Unity engine, which can't run here: only what the scripts and the example call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public class Object
{
    /// <summary>
    /// Only a null check; Unity's operator also gives false for a destroyed object.
    /// </summary>
    public static implicit operator bool(Object o) => o is not null;
}

public class GameObject : Object
{
    // The scene: the host clears it to reload.
    public static readonly List<GameObject> scene = new();
    readonly List<Component> components = new();
    public string name;
    public string tag = "Untagged";
    public int layer;
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        scene.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// An undefined tag gives null in this stub, unlike Unity, which throws.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => scene.Find(g => g.tag == tag);

    public void SendMessage(string methodName)
    {
        foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
        {
            // A message that no component handles is skipped silently; Unity's SendMessage by
            // default logs an error.
            behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour { }

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = N.Quaternion.Identity;
    public Vector3 forward => N.Vector3.Transform(N.Vector3.UnitZ, rotation);

    public void LookAt(Transform target)
    {
        N.Vector3 d = N.Vector3.Normalize((N.Vector3)target.position - position);
        rotation = Quaternion.Euler(new Vector3(-MathF.Asin(d.Y) / Quaternion.Deg, MathF.Atan2(d.X, d.Z) / Quaternion.Deg, 0));
    }
}

public class Camera : Behaviour
{
    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
    /// <summary>
    /// Uses only p.z along the camera's forward; Unity projects the screen x and y too.
    /// </summary>
    public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + transform.forward * p.z;
}

public class Collider : Component
{
    public float radius = 0.5f;
}

public struct Ray
{
    public Vector3 origin, direction;
}

public struct RaycastHit
{
    public Collider collider;
    public Vector3 point;
}

public static class Physics
{
    /// <summary>
    /// Each collider counts as a sphere of its radius about the object's position, unlike Unity's
    /// real collider shapes.
    /// </summary>
    public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask = ~0)
    {
        hit = default;
        N.Vector3 d = N.Vector3.Normalize(ray.direction);
        foreach (Collider c in GameObject.scene.Select(g => g.GetComponent<Collider>()).Where(c => c && (layerMask >> c.gameObject.layer & 1) == 1))
        {
            N.Vector3 o = (N.Vector3)ray.origin - c.transform.position;
            float b = N.Vector3.Dot(o, d);
            float t = -b - MathF.Sqrt(b * b - o.LengthSquared() + c.radius * c.radius);
            if (t >= 0 && t <= maxDistance)
            {
                maxDistance = t;
                hit = new RaycastHit { collider = c, point = (N.Vector3)ray.origin + d * t };
            }
        }
        return hit.collider;
    }
}

public class Animator : Behaviour
{
    readonly Dictionary<string, bool> parameters = new();
    public bool GetBool(string name) => parameters.GetValueOrDefault(name);
    public void SetBool(string name, bool value) => parameters[name] = value;
    /// <summary>
    /// The trigger stays set until SetBool clears it; Unity resets a trigger once a transition uses
    /// it.
    /// </summary>
    public void SetTrigger(string name) => parameters[name] = true;
}

public class LineRenderer : Behaviour
{
    readonly Vector3[] positions = new Vector3[2];
    public void SetPosition(int index, Vector3 position) => positions[index] = position;
    public Vector3 GetPosition(int index) => positions[index];
}

public class Light : Behaviour { }

public class AudioSource : Behaviour
{
    public bool isPlaying;
    public void Play() => isPlaying = true;
}

public class ParticleSystem : Component { }

public struct Vector2
{
    public float x, y;
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    public const float Deg = MathF.PI / 180;
    public float x, y, z, w;
    public static implicit operator N.Quaternion(Quaternion q) => new N.Quaternion(q.x, q.y, q.z, q.w);
    public static implicit operator Quaternion(N.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
    public static Quaternion Euler(Vector3 e) => N.Quaternion.CreateFromYawPitchRoll(e.y * Deg, e.x * Deg, e.z * Deg);
    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => N.Quaternion.Slerp(a, b, t);
    public Vector3 eulerAngles => new Vector3(Angle(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
        Angle(MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))), Angle(MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
    static float Angle(float radians) => (radians / Deg + 360) % 360;
}

public struct Color
{
    public static readonly Color green, red;
}

public static class Time
{
    public static float deltaTime = 0.02f, fixedDeltaTime = 0.02f, timeScale = 1;
}

public static class Input
{
    public static int touchCount;
}

public static class LayerMask
{
    public static readonly List<string> layers = new() { "Default", "Shootable" };
    public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << layers.IndexOf(n));
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    /// <summary>
    /// Draws nothing, unlike Unity's Scene view ray.
    /// </summary>
    public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
}

// A plain stand-in for the Unity engine, which can't run here: only the members the project calls.
// With no renderer or sound device, drawing does nothing and sounds are counted.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

public record struct Color(float r, float g, float b) { public static readonly Color red = new(1, 0, 0), green = new(0, 1, 0); }

/// <summary>
/// Only null counts as false here, while Unity's Object also tests false once it has been
/// destroyed.
/// </summary>
public class Object { public string name; public static implicit operator bool(Object o) => o != null; }

public class GameObject : Object
{
    internal static List<GameObject> all = new();
    internal List<Component> components = new();
    public string tag;
    public bool activeSelf = true;
    public Transform transform;
    public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); all.Add(this); }
    public void SetActive(bool value) => activeSelf = value;
    /// <summary>
    /// No Awake or OnEnable runs here, while Unity calls Awake during AddComponent; Start waits for
    /// the next Engine.Frame.
    /// </summary>
    public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeSelf && g.name == name);
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position, forward = new(0, 0, 1), localScale = new(1, 1, 1);
    public void LookAt(Transform target) => forward = (target.position - position).normalized;
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour
{
    internal bool started;
    public static void print(object message) => Console.WriteLine(message);
    public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
}

public record WaitForSeconds(float seconds);

public class Rigidbody : Component { public bool isKinematic; }

public class Collider : Component { public float radius = 0.5f; public bool isTrigger; }

public class AudioClip : Object { }

public class AudioSource : Component
{
    public int played;
    public void Play() => played++;
    public void PlayOneShot(AudioClip clip, float volumeScale) => played++;
}

public class Renderer : Component { public Material material = new(); }

public class Material : Object
{
    Dictionary<string, Color> colors = new();
    public void SetColor(string name, Color value) => colors[name] = value;
    public Color GetColor(string name) => colors.GetValueOrDefault(name);
}

public struct RaycastHit { public Transform transform; }

public static class Physics
{
    /// <summary>
    /// Every collider is taken as a sphere of its radius, while Unity uses each collider's own
    /// shape.
    /// </summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
    {
        hit = default;
        var d = direction.normalized;
        foreach (var c in Engine.Live<Collider>())
        {
            // Where the ray enters the sphere, NaN if it misses; a ray from inside passes out.
            var o = c.transform.position - origin;
            float along = o.x * d.x + o.y * d.y + o.z * d.z, r = c.radius;
            float enter = along - MathF.Sqrt(r * r + along * along - o.magnitude * o.magnitude);
            if (enter >= 0 && enter <= maxDistance) { maxDistance = enter; hit.transform = c.transform; }
        }
        return hit.transform;
    }
}

public static class Debug { public static void DrawRay(Vector3 start, Vector3 dir, Color color) { } }

public static class PlayerPrefs
{
    static Dictionary<string, int> ints = new();
    public static int GetInt(string key) => ints.GetValueOrDefault(key);
    /// <summary>
    /// Values live only in memory here, while Unity's PlayerPrefs are saved between runs.
    /// </summary>
    public static void SetInt(string key, int value) => ints[key] = value;
}

public static class Random { public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min); }

public static class Time { public static float time; }

public static class Engine
{
    static List<(IEnumerator routine, float at)> routines = new();
    static HashSet<(Collider, Collider)> touching = new();

    // Loads an empty scene.
    public static void Load() { GameObject.all.Clear(); routines.Clear(); touching.Clear(); Time.time = 0; }

    internal static List<T> Live<T>() => GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>())
        .Where(c => (c as Behaviour)?.enabled != false).ToList();

    internal static object Call(object target, string method, params object[] args) =>
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext()) routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    public static void Frame(float dt)
    {
        Time.time += dt;
        foreach (var s in Live<MonoBehaviour>().Where(s => !s.started)) { s.started = true; Call(s, "Start"); }
        foreach (var s in Live<MonoBehaviour>()) Call(s, "Update");
        foreach (var a in Live<AI.NavMeshAgent>()) a.Move(dt);
        foreach (var r in routines.Where(r => r.at <= Time.time + 1e-4f).ToList()) { routines.Remove(r); Resume(r.routine); }
        var colliders = Live<Collider>();
        foreach (var a in colliders)
            foreach (var b in colliders.Where(b => a != b && (a.isTrigger || b.isTrigger)))
            {
                if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius) touching.Remove((a, b));
                else if (touching.Add((a, b))) a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => Call(s, "OnTriggerEnter", b));
            }
    }
}
}

namespace UnityEngine.AI
{
public class NavMeshAgent : Behaviour
{
    public float speed = 3.5f;
    Vector3? destination;
    Vector3 toDestination => (destination ?? transform.position) - transform.position;
    public float remainingDistance => toDestination.magnitude;
    public bool SetDestination(Vector3 target) { destination = target; return true; }
    /// <summary>
    /// The agent moves in a straight line at full speed, with no NavMesh, path or acceleration,
    /// unlike Unity's agent.
    /// </summary>
    internal void Move(float dt) => transform.position += toDestination.normalized * MathF.Min(speed * dt, remainingDistance);
}
}

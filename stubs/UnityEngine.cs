// Stand-in for the Unity engine (UnityEngine), not Unity: only what the café's scripts and the start call, done plainly.
// No drawing, gravity or collisions; sound, animation, text and objects made or destroyed go to standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public class Object
{
    public string name;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        // Only the object's own components are copied, each one member by member, so reference
        // fields stay shared with the original. Children are not copied, and Awake waits for the
        // next Frame. Unity clones the whole hierarchy and calls Awake inside Instantiate.
        foreach (Component component in original.components.Skip(1))
        {
            Component clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        Console.WriteLine("Instantiate " + copy.name + " " + position);
        return copy;
    }

    public static void Destroy(GameObject obj)
    {
        // The object leaves the scene at once, and its children stay in it. Unity destroys the
        // children too, and only after the current Update loop.
        obj.transform.SetParent(null);
        GameObject.all.Remove(obj);
        Console.WriteLine("Destroy " + obj.name);
    }
}

public class GameObject : Object
{
    internal static List<GameObject> all = new List<GameObject>();
    internal List<Component> components = new List<Component>();
    public string tag = "Untagged";
    public int layer;
    public Transform transform;
    bool active = true;

    // A prefab stands outside the scene: Find doesn't see it and the loop doesn't run it.
    public GameObject(string name, bool prefab = false)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        if (!prefab)
        {
            all.Add(this);
        }
    }

    public GameObject gameObject => this;
    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) => active = value;

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public static GameObject Find(string name) => all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class MonoBehaviour : Component
{
    internal int stage;

    internal void Send(string message, params object[] args)
    {
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public void Invoke(string methodName, float time) => Engine.Later(time, () => Send(methodName));

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            // When a coroutine is started during a frame's behaviour calls, a yield of null or of
            // anything but WaitForSeconds resumes in that same frame's timer pass. Unity resumes
            // it on the next frame.
            Engine.Later((routine.Current as WaitForSeconds)?.seconds ?? 0, () => StartCoroutine(routine));
        }
    }
}

public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Transform parent { get; private set; }
    List<Transform> children = new List<Transform>();

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 forward
    {
        get => rotation * new Vector3(0, 0, 1);
        set => rotation = Quaternion.Euler(-MathF.Asin(value.normalized.y) * Mathf.Rad2Deg, MathF.Atan2(value.x, value.z) * Mathf.Rad2Deg, 0);
    }

    public Vector3 right => rotation * new Vector3(1, 0, 0);
    public int childCount => children.Count;

    public void SetParent(Transform newParent)
    {
        Vector3 worldPosition = position;
        Quaternion worldRotation = rotation;
        parent?.children.Remove(this);
        parent = newParent;
        newParent?.children.Add(this);
        position = worldPosition;
        rotation = worldRotation;
    }

    public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
}

// An axis-aligned box of the given size around its object's position.
public class Collider : Component
{
    public bool enabled = true;
    public bool isTrigger;
    public Vector3 size = new Vector3(1, 1, 1);

    internal bool Holds(Vector3 point) => Enumerable.Range(0, 3).All(i => MathF.Abs(point[i] - transform.position[i]) <= size[i] / 2);

    internal bool Overlaps(Collider other) => Enumerable.Range(0, 3).All(i => MathF.Abs(other.transform.position[i] - transform.position[i]) <= (size[i] + other.size[i]) / 2);

    // How far along the ray the box begins, or infinity where the ray misses it.
    internal float Entry(Vector3 origin, Vector3 direction)
    {
        Vector3 centre = transform.position;
        float near = 0, far = float.PositiveInfinity;
        for (int i = 0; i < 3; i++)
        {
            float low = centre[i] - size[i] / 2 - origin[i], high = low + size[i];
            if (direction[i] == 0)
            {
                if (low > 0 || high < 0)
                {
                    return float.PositiveInfinity;
                }
                continue;
            }
            near = MathF.Max(near, MathF.Min(low / direction[i], high / direction[i]));
            far = MathF.Min(far, MathF.Max(low / direction[i], high / direction[i]));
        }
        return near <= far ? near : float.PositiveInfinity;
    }
}

// Moves by its linearVelocity each step unless it is kinematic; no gravity and no collision response.
public class Rigidbody : Component
{
    public Vector3 linearVelocity;
    public bool isKinematic;
    public float mass = 1;

    public void AddForce(Vector3 force) => linearVelocity = linearVelocity + force * (Time.deltaTime / mass);
}

public struct RaycastHit
{
    public Collider collider;
    public float distance;
}

public struct LayerMask
{
    public int value;

    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public static class Physics
{
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) => Raycast(origin, direction, out hitInfo, maxDistance, -1);

    // The nearest enabled collider within reach whose layer is in the mask, never one whose box holds the ray's start.
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, LayerMask layerMask)
    {
        hitInfo = new RaycastHit { distance = maxDistance };
        Vector3 unit = direction.normalized;
        foreach (Collider collider in Engine.Colliders().Where(c => (layerMask.value & 1 << c.gameObject.layer) != 0 && !c.Holds(origin)))
        {
            float distance = collider.Entry(origin, unit);
            if (distance <= hitInfo.distance)
            {
                hitInfo = new RaycastHit { collider = collider, distance = distance };
            }
        }
        return hitInfo.collider != null;
    }
}

// The frame loop: one fixed step a frame.
public static class Engine
{
    static List<(float time, Action action)> timers = new List<(float time, Action action)>();
    static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

    // An empty scene at time 0, with nothing held.
    public static void Reset()
    {
        GameObject.all.Clear();
        timers.Clear();
        touching.Clear();
        Input.held.Clear();
        Input.pressed.Clear();
        Input.mouse = default;
        Time.frameCount = 0;
    }

    public static void Frame()
    {
        SendAll("Awake", 0);
        SendAll("Start", 1);
        // FixedUpdate runs exactly once per frame here. Unity runs it as many times as fixed steps
        // fit into the frame, which can be zero or more.
        SendAll("FixedUpdate", 2);
        PhysicsStep();
        SendAll("Update", 2);
        Time.frameCount++;
        foreach (var timer in timers.Where(t => t.time <= Time.time + 0.001f).ToList())
        {
            timers.Remove(timer);
            timer.action();
        }
        Input.pressed.Clear();
        Input.mouse = default;
    }

    // To each behaviour in the scene at that stage: 0 new, 1 awoken, 2 started; Awake and Start move it on.
    static void SendAll(string message, int stage)
    {
        foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => b.stage == stage))
        {
            behaviour.stage = Math.Min(stage + 1, 2);
            behaviour.Send(message);
        }
    }

    static void PhysicsStep()
    {
        foreach (Rigidbody body in Live<Rigidbody>().Where(b => !b.isKinematic))
        {
            body.transform.position = body.transform.position + body.linearVelocity * Time.deltaTime;
        }
        List<Collider> colliders = Colliders().ToList();
        HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
        foreach (Collider trigger in colliders.Where(c => c.isTrigger))
        {
            foreach (Collider other in colliders.Where(c => c.gameObject != trigger.gameObject && trigger.Overlaps(c)))
            {
                now.Add((trigger, other));
                if (!touching.Contains((trigger, other)))
                {
                    foreach (MonoBehaviour behaviour in trigger.gameObject.components.OfType<MonoBehaviour>().ToList())
                    {
                        // Only the trigger's own behaviours get OnTriggerEnter, and no Rigidbody
                        // is needed. Unity needs a Rigidbody on one of the two objects and sends
                        // the message to both.
                        behaviour.Send("OnTriggerEnter", other);
                    }
                }
            }
        }
        touching = now;
    }

    static List<T> Live<T>() => GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

    internal static IEnumerable<Collider> Colliders() => Live<Collider>().Where(c => c.enabled);

    internal static void Later(float delay, Action action) => timers.Add((Time.time + delay, action));

    internal static void Log(Component component, string line) => Console.WriteLine(component.gameObject.name + ": " + line);
}

public enum KeyCode
{
    A, D, E, Q, S, W, Mouse0
}

// Keyboard and mouse as the start sets them: keys held, keys pressed in this frame, and the mouse's move in this frame.
public static class Input
{
    public static HashSet<KeyCode> held = new HashSet<KeyCode>();
    public static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
    public static Vector2 mouse;

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
    public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

    public static float GetAxisRaw(string axisName)
    {
        switch (axisName)
        {
            case "Mouse X": return mouse.x;
            case "Mouse Y": return mouse.y;
            case "Vertical": return Axis(KeyCode.W, KeyCode.S);
            // Any other axis name reads as A and D. Unity throws an ArgumentException for an axis
            // that is not set up.
            default: return Axis(KeyCode.D, KeyCode.A);
        }
    }

    static float Axis(KeyCode positive, KeyCode negative) => (GetKey(positive) ? 1 : 0) - (GetKey(negative) ? 1 : 0);
}

public static class Time
{
    /// <summary>
    /// Every frame lasts exactly 0.02 s here. Unity's deltaTime varies with the real frame time.
    /// </summary>
    public const float deltaTime = 0.02f;
    public static int frameCount { get; internal set; }
    public static float time => frameCount * deltaTime;
}

public enum CursorLockMode
{
    None, Locked
}

public static class Cursor
{
    public static CursorLockMode lockState;
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class AudioClip : Object
{
}

public class AudioSource : Component
{
    public AudioClip clip;
    public bool loop;
    public bool isPlaying { get; private set; }

    public void Play()
    {
        // isPlaying stays true until Stop, even for a clip that does not loop, and a null clip
        // throws. Unity clears isPlaying when the clip ends and plays nothing without a clip.
        isPlaying = true;
        Engine.Log(this, "Play " + clip.name);
    }

    public void Stop()
    {
        isPlaying = false;
        Engine.Log(this, "Stop " + clip.name);
    }

    public void PlayOneShot(AudioClip clip) => Engine.Log(this, "PlayOneShot " + clip.name);
}

public class Animator : Component
{
    public void SetTrigger(string name) => Engine.Log(this, "SetTrigger " + name);
}

public class Canvas : Component
{
}

public class ScriptableObject : Object
{
}

public class Texture2D : Object
{
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header)
    {
    }
}

public static class Mathf
{
    public const float Rad2Deg = 180 / MathF.PI;

    public static float Sin(float f) => MathF.Sin(f);
}

public static class Random
{
    static System.Random random = new System.Random();

    public static float value => (float)random.NextDouble();

    public static float Range(float minInclusive, float maxInclusive) => minInclusive + value * (maxInclusive - minInclusive);

    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public float magnitude => MathF.Sqrt(x * x + y * y);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 up => new Vector3(0, 1, 0);

    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
    internal float this[int i] => i == 0 ? x : i == 1 ? y : z;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

// Rotations as Unity turns them: Euler applies z, then x, then y, in degrees; System.Numerics does the arithmetic.
public struct Quaternion
{
    N.Quaternion q;

    Quaternion(N.Quaternion q) => this.q = q;

    public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

    public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y / Mathf.Rad2Deg, x / Mathf.Rad2Deg, z / Mathf.Rad2Deg));

    public static Quaternion Inverse(Quaternion rotation) => new Quaternion(N.Quaternion.Inverse(rotation.q));

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);

    public static Vector3 operator *(Quaternion rotation, Vector3 point)
    {
        N.Vector3 turned = N.Vector3.Transform(new N.Vector3(point.x, point.y, point.z), rotation.q);
        return new Vector3(turned.X, turned.Y, turned.Z);
    }
}

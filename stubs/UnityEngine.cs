// A plain stand-in for Unity: what the scripts call, and frames.
global using Vector3 = System.Numerics.Vector3;
global using Quaternion = System.Numerics.Quaternion;
global using Color = System.Numerics.Vector4;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    GameObject Owner => this as GameObject ?? ((Component)this).gameObject;
    public T GetComponent<T>() => Owner.components.OfType<T>().FirstOrDefault();
    public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

    public T[] GetComponentsInChildren<T>() =>
        Owner.components.OfType<T>().Concat(Owner.transform.children.SelectMany(t => t.GetComponentsInChildren<T>())).ToArray();

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = Copy(original);
        (copy.transform.position, copy.transform.rotation) = (position, rotation);
        Engine.scene.Add(copy);
        return copy;
    }

    static GameObject Copy(GameObject original)
    {
        var copy = (GameObject)original.MemberwiseClone();
        // Clones every component field by field, so references still point at the original's
        // objects, whereas Unity's Instantiate remaps them within the copied hierarchy; child
        // copies stay out of Engine.scene.
        copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
        copy.components.ForEach(c => c.gameObject = copy);
        copy.transform.children = original.transform.children.Select(t => Copy(t.gameObject).transform).ToList();
        return copy;
    }

    public static void Destroy(GameObject obj, float t = 0) => Engine.doomed[obj] = Time.time + t;
}

public class GameObject : Object
{
    public string name, tag = "Untagged";
    internal List<Component> components;

    public GameObject(string name, params Type[] types)
    {
        this.name = name;
        components = types.Prepend(typeof(Transform)).Select(t => (Component)Activator.CreateInstance(t)).ToList();
        components.ForEach(c => c.gameObject = this);
    }

    public Transform transform => (Transform)components[0];
    /// <summary>
    /// Searches only root objects in Engine.scene; Unity's Find also returns active children.
    /// </summary>
    public static GameObject Find(string name) => Engine.scene.Find(g => g.name == name);
    public static GameObject FindWithTag(string tag) => Engine.scene.Find(g => g.tag == tag);

    public T AddComponent<T>() where T : Component, new()
    {
        components.Add(new T { gameObject = this });
        return (T)components[^1];
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
}

public class MonoBehaviour : Component { }

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.Identity;
    internal List<Transform> children = new();
    public Vector3 forward => Vector3.Transform(Vector3.forward, rotation);
    public Transform Find(string name) => children.Find(t => t.gameObject.name == name);
    /// <summary>
    /// Only appends to the parent's list: unlike Unity, it keeps any old parent, and the child does
    /// not follow the parent's movement.
    /// </summary>
    public void SetParent(Transform parent) => parent.children.Add(this);

    public void RotateAround(Vector3 point, Vector3 axis, float angle)
    {
        var turn = Quaternion.CreateFromAxisAngle(axis, angle * MathF.PI / 180);
        position = point + Vector3.Transform(position - point, turn);
        rotation = turn * rotation;
    }
}

public static class UnityNames
{
    extension(Vector3 vector)
    {
        public float x => vector.X;
        public float y => vector.Y;
        public float z => vector.Z;
    }
    extension(Vector3)
    {
        public static Vector3 right => Vector3.UnitX;
        public static Vector3 forward => Vector3.UnitZ;
    }
    extension(Quaternion)
    {
        public static Quaternion identity => Quaternion.Identity;
    }
    extension(Color)
    {
        public static Color red => new(1, 0, 0, 1);
        public static Color green => new(0, 1, 0, 1);
    }
}

public static class Time
{
    public static float time, deltaTime;
}

public static class Input
{
    public static bool[] held = new bool[3];
    public static bool GetMouseButton(int button) => held[button];
}

public static class Random
{
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
}

public static class PlayerPrefs
{
    static Dictionary<string, int> values = new();
    public static void SetInt(string key, int value) => values[key] = value;
    public static int GetInt(string key) => values.GetValueOrDefault(key);
}

public enum CursorLockMode { None }

public static class Cursor
{
    public static bool visible;
    public static CursorLockMode lockState;
}

public class Rigidbody : Component
{
    public Vector3 velocity;
}

public class Collider : Component
{
    public bool isTrigger;
}

public class Collision
{
    public Collider collider;
}

public class AudioSource : Component
{
    public bool isPlaying;
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

public class ParticleSystem : Component
{
    public void Play() { }
}

public class Animation : Component
{
    public string playing;
    public void Play(string clip) => playing = clip;
}

public class Canvas : Component
{
    public bool enabled = true;
}

public static class Engine
{
    public static List<GameObject> scene = new();
    public static Dictionary<string, Action> builders = new();
    internal static string next;
    internal static Dictionary<GameObject, float> doomed = new();
    static HashSet<object> started = new(), touching = new();

    public static void Frame(float dt)
    {
        Time.time += Time.deltaTime = dt;
        StartNewScripts();
        Scripts().ForEach(s => Call(s, "Update"));
        StartNewScripts();
        foreach (var t in scene.Select(g => g.transform))
        {
            // Velocity alone moves the body, without the gravity Unity applies by default.
            if (t.GetComponent<Rigidbody>() is { } body) t.position += body.velocity * dt;
            if (t.GetComponent<AI.NavMeshAgent>() is { destination: Vector3 goal } agent)
            {
                float step = agent.speed * dt, distance = Vector3.Distance(t.position, goal);
                t.position = distance > step ? Vector3.Lerp(t.position, goal, step / distance) : goal;
            }
        }
        var colliders = scene.Select(g => g.GetComponent<Collider>()).Where(c => c != null).ToList();
        foreach (var (a, b) in colliders.SelectMany((a, i) => colliders.Skip(i + 1).Select(b => (a, b))))
        {
            bool trigger = a.isTrigger || b.isTrigger, met = touching.Add((a, b));
            // Any two colliders within one unit touch, whatever their shapes or Rigidbodies, and
            // no exit messages follow, unlike Unity.
            if (Vector3.Distance(a.transform.position, b.transform.position) >= 1)
                touching.Remove((a, b));
            else if (met || !trigger)
                foreach (var (to, other) in new[] { (a, b), (b, a) })
                    foreach (var script in to.gameObject.components.OfType<MonoBehaviour>())
                        Call(script, trigger ? "OnTriggerEnter" : met ? "OnCollisionEnter" : "OnCollisionStay", trigger ? other : new Collision { collider = other });
        }
        scene.RemoveAll(g => doomed.GetValueOrDefault(g, float.MaxValue) <= Time.time);
        if (next != null)
        {
            scene.Clear();
            builders[next]();
            next = null;
        }
    }

    static List<MonoBehaviour> Scripts() => scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

    static void StartNewScripts() => Scripts().Where(started.Add).ToList().ForEach(s => Call(s, "Start"));

    /// <summary>
    /// Finds only non-public methods, whereas Unity also calls public Start, Update and message
    /// methods.
    /// </summary>
    static void Call(MonoBehaviour script, string method, params object[] arguments) =>
        script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(script, arguments);
}

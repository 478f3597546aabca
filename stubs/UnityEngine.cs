// Stand-in for the Unity engine: what the scripts call; Engine plays the player loop and physics.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        GameObject from = ((Component)original).gameObject, copy = new GameObject { tag = from.tag };
        copy.mpComponents.Clear();
        from.mpComponents.ForEach(c => copy.Add((Component)c.MemberwiseClone()));
        copy.transform.position = position;
        return copy.mpComponents[from.mpComponents.IndexOf((Component)original)];
    }

    public static void Destroy(Object _object)
    {
        // Removal happens at once here, whereas Unity's Destroy takes effect only after the
        // current frame's update loop.
        if (_object is GameObject gameObject) Engine.Scene.Remove(gameObject);
        if (_object is Component component) component.gameObject.mpComponents.Remove(component);
    }
}

public class GameObject : Object
{
    public string tag;
    internal List<Component> mpComponents = new();

    public GameObject() { AddComponent<Transform>(); Engine.Scene.Add(this); }
    public GameObject gameObject => this;
    public Transform transform => GetComponent<Transform>();
    public Renderer renderer => GetComponent<Renderer>();
    public Collider collider => GetComponent<Collider>();
    /// <summary>
    /// This stub accepts any tag string, whereas Unity throws for a tag not defined in the project.
    /// </summary>
    public static GameObject FindWithTag(string tag) => Engine.Scene.Find(o => o.tag == tag);
    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
    public T GetComponent<T>() where T : Component => mpComponents.OfType<T>().FirstOrDefault();
    internal Component Add(Component component) { component.gameObject = this; mpComponents.Add(component); return component; }
    public void SendMessage(string methodName, object value = null) => mpComponents.ToList().ForEach(c => c.Call(methodName, value));
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
    public AudioSource audio => gameObject.GetComponent<AudioSource>();

    internal void Call(string methodName, object value = null)
    {
        // Only non-public instance methods are found here, while Unity's SendMessage also calls
        // public ones.
        MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic);
        method?.Invoke(this, value == null ? null : new[] { value });
    }
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext()) Engine.mpRoutines.Add((this, routine, Engine.mTime + ((WaitForSeconds)routine.Current).seconds));
    }
}

public class Transform : Component
{
    public Vector3 position;
    public void Translate(float x, float y, float z) => position = new(position.x + x, position.y + y, position.z + z);
}

public class Rigidbody : MonoBehaviour
{
    public Vector3 velocity;
    void Update() => transform.Translate(velocity.x * Time.deltaTime, velocity.y * Time.deltaTime, velocity.z * Time.deltaTime);
}

public class Renderer : Component { public bool enabled = true; }
public class Collider : Component { }
public class AudioClip : Object { }
public class AudioSource : Component { public void PlayOneShot(AudioClip clip) { } }
public record Collision(GameObject gameObject);
public record WaitForSeconds(float seconds);
public record struct Vector3(float x, float y, float z);
public enum Quaternion { identity }

public enum Color { white, yellow, gray }

public static class Time { public static float deltaTime; }

public static class Random
{
    public static float Range(float min, float max) => min + (max - min) * System.Random.Shared.NextSingle();
    public static int Range(int min, int max) => min + (int)((max - min) * System.Random.Shared.NextDouble());
}

public static class Engine
{
    public static List<GameObject> Scene = new();
    internal static List<(MonoBehaviour script, IEnumerator routine, float time)> mpRoutines = new();
    private static HashSet<MonoBehaviour> mpStarted = new();
    internal static float mTime;

    public static void Step(float dt)
    {
        Time.deltaTime = dt;
        mTime += dt;
        foreach (MonoBehaviour script in Scene.SelectMany(o => o.mpComponents.OfType<MonoBehaviour>()).ToList())
        {
            if (mpStarted.Add(script)) script.Call("Start");
            script.Call("Update");
        }
        foreach (var waiting in mpRoutines.Where(r => r.time <= mTime).ToList())
        {
            mpRoutines.Remove(waiting);
            waiting.script.StartCoroutine(waiting.routine);
        }
    }

    public static void Collide(GameObject a, GameObject b)
    {
        if (a.collider != null) a.SendMessage("OnCollisionEnter", new Collision(b));
    }
}

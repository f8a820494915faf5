// A stand-in for the Unity engine: the members that the scripts in src/ call, and the engine's part
// that runs them (Engine). It renders nothing, and AudioSource.Play only records that it was called.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute
{
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
}

public struct Quaternion
{
    public float x, y, z, w;
    // Turns about z alone, as the scripts do; x and y are not applied.
    public static Quaternion Euler(float x, float y, float z) => new Quaternion { z = MathF.Sin(z * MathF.PI / 360), w = MathF.Cos(z * MathF.PI / 360) };
}

public struct Color
{
    public float r, g, b, a;
    public static Color red => new Color { r = 1, a = 1 };
    public static Color blue => new Color { b = 1, a = 1 };
}

public static class Random
{
    static System.Random random = new();
    public static float Range(float min, float max) => min + (max - min) * random.Next(16777217) / 16777216f;
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time
{
    /// <summary>
    /// Advances exactly 0.02 per Frame call, whereas Unity's follows the real time that has passed.
    /// </summary>
    public static float timeSinceLevelLoad => (Engine.frames - Engine.levelStart) / 50f;
}

public static class Input
{
    internal static int[] pressed;
    public static bool GetMouseButtonDown(int button) => pressed.Contains(button);
}

public class WaitForSeconds
{
    internal float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Transform
{
    public Vector3 position, localScale = new Vector3(1, 1, 1);
    public Quaternion rotation;
    internal Transform Copy() => (Transform)MemberwiseClone();
}

public class GameObject
{
    public string name;
    public Transform transform = new();
    internal List<Component> components = new();
    internal bool kept;

    // As in Unity, a new object is in the scene: a prefab is taken out of it.
    public GameObject(string name)
    {
        this.name = name;
        Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();
}

public class Component
{
    public GameObject gameObject;
    internal bool started;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    internal Component Copy() => (Component)MemberwiseClone();
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

    public static GameObject Instantiate(GameObject original)
    {
        GameObject copy = new GameObject(original.name + "(Clone)") { transform = original.transform.Copy() };
        // Components are shallow copies, so a script field that pointed at one of the original's
        // components still does; Unity points such a field at the copy's component.
        copy.components = original.components.Select(part => part.Copy()).ToList();
        copy.components.ForEach(part => (part.gameObject, part.started) = (copy, false));
        return copy;
    }

    /// <summary>
    /// Removes the object at once, whereas Unity waits until the end of the current frame.
    /// </summary>
    public static void Destroy(GameObject obj) => Engine.objects.Remove(obj);
    public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
}

public class AudioSource : Component
{
    public float pitch = 1;
    public bool played;
    public void Play() => played = true;
}

public class SpriteRenderer : Component
{
    public Color color;
}

public class Collider2D : Component
{
    public bool enabled = true, isTrigger;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1, 1);
    internal float HalfWidth => size.x * transform.localScale.x / 2;
    internal float HalfHeight => size.y * transform.localScale.y / 2;

    // Whether the boxes overlap, this one stretched upwards by reach.
    internal bool Overlaps(BoxCollider2D other, float reach = 0)
    {
        Vector3 a = transform.position, b = other.transform.position;
        return Math.Abs(a.x - b.x) < HalfWidth + other.HalfWidth && Math.Abs(a.y + reach / 2 - b.y) < HalfHeight + reach / 2 + other.HalfHeight;
    }
}

// The engine's own part: the scene, the frame step, coroutines, 2D box physics and scene loading.
public static class Engine
{
    const float step = 0.02f;
    public static List<GameObject> objects = new();
    public static List<Action> scenes = new();
    internal static int frames, levelStart;
    static List<(Component owner, IEnumerator routine, float at)> waiting = new();
    static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new();

    // One frame of 0.02 s with one physics step, in which the mouse buttons given are pressed.
    public static void Frame(params int[] buttons)
    {
        frames++;
        Input.pressed = buttons;
        Each("FixedUpdate");
        Physics();
        Each("Update");
        foreach (var routine in waiting.Where(r => frames * step >= r.at).ToArray())
        {
            waiting.Remove(routine);
            Resume(routine.owner, routine.routine);
        }
    }

    internal static void Load(int index)
    {
        // Loading happens at once, in the middle of the frame; Unity completes LoadScene in the
        // next frame.
        objects.RemoveAll(o => !o.kept);
        levelStart = frames;
        scenes[index]();
    }

    internal static void Resume(Component owner, IEnumerator routine)
    {
        if (objects.Contains(owner.gameObject) && routine.MoveNext())
        {
            waiting.Add((owner, routine, frames * step + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    static void Each(string message)
    {
        MonoBehaviour[] behaviours = objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
        Send(behaviours.Where(b => !b.started && (b.started = true)), "Start");
        Send(behaviours, message);
    }

    // Sends to those of the behaviours that are still in the scene.
    static void Send(IEnumerable<MonoBehaviour> behaviours, string message, params object[] args)
    {
        foreach (MonoBehaviour behaviour in behaviours.ToArray().Where(b => objects.Contains(b.gameObject)))
        {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
        }
    }

    static void Physics()
    {
        BoxCollider2D[] boxes = objects.SelectMany(o => o.GetComponents<BoxCollider2D>()).Where(b => b.enabled).ToArray();
        foreach (Rigidbody2D body in objects.SelectMany(o => o.GetComponents<Rigidbody2D>()).ToArray())
        {
            // Only y moves: velocity.x is never applied, and a body stops only on top of a solid
            // box while falling. Unity moves bodies on both axes and resolves contacts from every
            // side.
            body.velocity.y -= 9.81f * body.gravityScale * step;
            float fall = -body.velocity.y * step;
            body.transform.position.y -= fall;
            foreach (BoxCollider2D own in body.GetComponents<BoxCollider2D>().Where(b => fall > 0 && b.enabled && !b.isTrigger))
            {
                foreach (BoxCollider2D other in boxes.Where(b => b.gameObject != body.gameObject && !b.isTrigger && own.Overlaps(b, fall)))
                {
                    body.transform.position.y = other.transform.position.y + other.HalfHeight + own.HalfHeight;
                    body.velocity.y = 0;
                }
            }
        }
        // Any two boxes on different objects can trigger, even with no Rigidbody2D on either;
        // Unity needs a Rigidbody2D on one of them.
        var now = boxes.SelectMany(a => boxes.Where(b => b.gameObject != a.gameObject && (a.isTrigger || b.isTrigger) && a.Overlaps(b)).Select(b => (a, b))).ToHashSet();
        // Each pair stands both ways round, so both objects get the message.
        foreach (var (a, b) in now.Except(touching))
        {
            Send(a.GetComponents<MonoBehaviour>(), "OnTriggerEnter2D", b);
        }
        foreach (var (a, b) in touching.Except(now))
        {
            Send(a.GetComponents<MonoBehaviour>(), "OnTriggerExit2D", b);
        }
        touching = now;
    }
}

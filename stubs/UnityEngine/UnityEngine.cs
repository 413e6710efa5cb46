// Stands in for the Unity engine: only the members the game's scripts call, run the way the engine
// runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine;

public class Object
{
    public string name;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
    {
        GameObject copy = original.Copy(parent, position - original.transform.position);
        copy.Wake();
        return copy;
    }

    // Takes effect at the end of the frame.
    public static void Destroy(GameObject obj)
    {
        if (obj != null) Engine.doomed.Add(obj);
    }

    public static void DontDestroyOnLoad(GameObject target) => Engine.kept.Add(target);

    public static T[] FindObjectsOfType<T>() => Engine.Objects(false).SelectMany(g => g.components).OfType<T>().ToArray();
}

public class GameObject : Object
{
    public Transform transform;
    public bool activeSelf = true;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        components.Add(transform);
        Engine.roots.Add(this);
    }

    // Shown: active, with all its parents, in a loaded scene.
    public bool activeInHierarchy => activeSelf && (transform.parent == null ? Engine.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy);

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        Wake();
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value)
    {
        activeSelf = value;
        Wake();
    }

    // Awake runs once a behaviour, when its object is shown, and not before a loading scene is whole.
    internal void Wake()
    {
        if (Engine.loading || !activeInHierarchy) return;
        foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().Where(m => !m.awoken).ToList())
        {
            m.awoken = true;
            m.Call("Awake");
        }
        foreach (Transform child in transform.children.ToList()) child.gameObject.Wake();
    }

    internal GameObject Copy(Transform parent, Vector3 shift)
    {
        GameObject copy = new GameObject(name) { activeSelf = activeSelf };
        copy.transform.parent = parent;
        copy.transform.position = transform.position + shift;
        foreach (Component c in components.Where(c => c != transform)) copy.components.Add(c.CopyTo(copy));
        foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform, shift);
        return copy;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component CopyTo(GameObject owner)
    {
        Component copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        return copy;
    }
}

public class Transform : Component
{
    public Vector3 position;
    internal List<Transform> children = new();
    Transform parentTransform;

    public Transform parent
    {
        get => parentTransform;
        set
        {
            Detach();
            parentTransform = value;
            if (value == null) Engine.roots.Add(gameObject);
            else value.children.Add(this);
        }
    }

    internal void Detach()
    {
        if (parentTransform == null) Engine.roots.Remove(gameObject);
        else parentTransform.children.Remove(this);
        parentTransform = null;
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    /// <summary>
    /// Here this returns nothing, while Unity's returns a Coroutine handle; in both, the first step
    /// runs at once.
    /// </summary>
    public void StartCoroutine(IEnumerator routine)
    {
        Engine.Routine r = new Engine.Routine { owner = this, steps = routine };
        Engine.routines.Add(r);
        r.Step();
    }

    internal void Call(string method, params object[] args)
    {
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }
}

public class SerializeField : Attribute
{
}

public class Sprite : Object
{
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
    public Color color = new Color(1, 1, 1, 1);
}

public class Collider2D : Behaviour
{
}

public class BoxCollider2D : Collider2D
{
    public Vector3 offset;
    public Vector3 size = new Vector3(1, 1, 0);
}

public class Rigidbody2D : Component
{
}

public class Animator : Behaviour
{
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

    // Equal within the engine's tolerance.
    public static bool operator ==(Vector3 a, Vector3 b)
    {
        Vector3 d = a - b;
        return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
    }

    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
}

public struct Quaternion
{
    /// <summary>
    /// This Quaternion has no components, so identity is the default value. Unity's identity is (0,
    /// 0, 0, 1), while its default is all zeros.
    /// </summary>
    public static Quaternion identity => default;
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

    // Halves go to the even number.
    public static float Round(float f) => MathF.Round(f);
}

public static class Random
{
    static System.Random source = new System.Random();

    public static int Range(int minInclusive, int maxExclusive) => source.Next(minInclusive, maxExclusive);
}

public enum KeyCode
{
    W, A, S, D, Escape
}

public static class Input
{
    public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
}

public static class Time
{
    public static float timeScale = 1f;
    /// <summary>
    /// A fixed 1/60 s times timeScale, so 60 frames make exactly one scaled second; Unity measures
    /// each frame's real time.
    /// </summary>
    public static float deltaTime => timeScale / 60f;
}

public static class Application
{
    static string dataPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "/.config/unity3d/game";

    // Made when missing; a host or test may point it elsewhere.
    public static string persistentDataPath
    {
        get => Directory.CreateDirectory(dataPath).FullName;
        // Unity's persistentDataPath is read-only; this stub also lets it be set.
        set => dataPath = value;
    }

    /// <summary>
    /// This only raises Engine.quit for the host loop; Unity closes the running player.
    /// </summary>
    public static void Quit() => Engine.quit = true;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.WriteLine(message);
}

public static class JsonUtility
{
    static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    /// <summary>
    /// System.Text.Json also writes public properties and skips private [SerializeField] fields.
    /// Unity's JsonUtility ignores properties and writes those fields.
    /// </summary>
    public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
}

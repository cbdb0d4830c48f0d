// Stand-in for the Unity engine: objects, components and the host's frame loop, for these scripts only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        foreach (var c in original.components.Where(c => c is not Transform))
        {
            var k = (Component)c.MemberwiseClone();
            k.gameObject = copy;
            copy.components.Add(k);
        }
        return copy;
    }

    /// <summary>
    /// Removes a GameObject from the scene at once and does nothing when given a component, unlike
    /// Unity, which destroys either kind after the current Update loop.
    /// </summary>
    public static void Destroy(Object obj) => Host.scene.Remove(obj as GameObject);
}

public class GameObject : Object
{
    public string name, tag;
    public Transform transform;
    internal List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Host.scene.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        Random.constructing = true;
        var c = new T { gameObject = this };
        Random.constructing = false;
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject[] FindGameObjectsWithTag(string tag) => Host.scene.FindAll(o => o.tag == tag).ToArray();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool didStart;
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.Identity;

    public void Translate(float x, float y, float z)
    {
        var d = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(x, y, z), rotation);
        position = new Vector3(position.x + d.X, position.y + d.Y, position.z + d.Z);
    }

    public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);

    public void Rotate(float x, float y, float z) =>
        rotation *= Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180);
}

/// <summary>A box of the given size about the object's position.</summary>
public class Collider : Component
{
    public Vector3 size;

    internal bool Overlaps(Collider o)
    {
        Vector3 a = transform.position, b = o.transform.position;
        return MathF.Abs(a.x - b.x) * 2 < size.x + o.size.x && MathF.Abs(a.y - b.y) * 2 < size.y + o.size.y
            && MathF.Abs(a.z - b.z) * 2 < size.z + o.size.z;
    }
}

public class ExecuteInEditMode : Attribute { }

public class RequireComponent : Attribute
{
    public RequireComponent(Type type) { }
}

/// <summary>The host's part: the scene, and one frame a call of Frame, at 60 frames a second.</summary>
public static class Host
{
    public static List<GameObject> scene = new List<GameObject>();
    public static bool quit;
    static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

    public static void Frame()
    {
        Time.deltaTime = Time.timeScale / 60f;
        Time.time += Time.deltaTime;
        var behaviours = scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        foreach (var b in behaviours.Where(b => !b.didStart))
        {
            b.didStart = true;
            Send(b, "Start");
        }
        foreach (var b in behaviours)
            Send(b, "Update");
        var colliders = scene.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
        var now = new HashSet<(Collider, Collider)>();
        // Every pair of colliders that starts to overlap gets OnTriggerEnter on both sides,
        // without Unity's need for a trigger collider and a Rigidbody.
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
                if (colliders[i].Overlaps(colliders[j]) && now.Add((colliders[i], colliders[j])) && !touching.Contains((colliders[i], colliders[j])))
                {
                    Enter(colliders[i], colliders[j]);
                    Enter(colliders[j], colliders[i]);
                }
        touching = now;
        GUI.drawn.Clear();
        foreach (var b in behaviours)
            Send(b, "OnGUI");
        Input.keys.Clear();
        Input.touches = new Touch[0];
    }

    static void Enter(Collider c, Collider other)
    {
        foreach (var b in c.gameObject.components.OfType<MonoBehaviour>().ToList())
            Send(b, "OnTriggerEnter", other);
    }

    static void Send(MonoBehaviour b, string message, params object[] args)
    {
        // Messages reach a behaviour whose enabled is false, unlike Unity, which skips Update and
        // OnGUI for a disabled behaviour.
        if (scene.Contains(b.gameObject))
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
    }
}

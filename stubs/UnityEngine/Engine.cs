// A plain stand-in for the Unity engine, not the engine: the one world and its frame loop, for
// the host part (the example and the tests) to drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    internal class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
        public float due;
        public int frame;
    }

    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<Routine> coroutines = new List<Routine>();
    internal static List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
    internal static List<(Object target, float due)> destroys = new List<(Object, float)>();
    static int frame;
    const float Epsilon = 1e-4f;

    // A prefab: kept out of the world, its scripts never run. Build its children by
    // parenting them to it before adding their scripts.
    public static GameObject Prefab(string name) => new GameObject(name) { inScene = false };

    // Empties the world: everything is destroyed, time starts again at zero.
    public static void Reset()
    {
        objects.ToList().ForEach(Kill);
        objects.Clear();
        coroutines.Clear();
        invokes.Clear();
        destroys.Clear();
        Physics.overlaps.Clear();
        Time.time = 0;
        frame = 0;
        Input.Reset();
        AudioListener.pause = false;
    }

    // Runs frames of the given length for the given time.
    public static void Run(float seconds, float frameLength = 0.1f)
    {
        for (float t = 0; t < seconds - Epsilon; t += frameLength)
        {
            Frame(frameLength);
        }
    }

    // One frame: physics step, Start and Update, then coroutines, invokes and destroys due.
    public static void Frame(float seconds)
    {
        frame++;
        Time.deltaTime = seconds;
        Time.time += seconds;
        Send("FixedUpdate");
        Physics.Step(seconds);
        Send("Update");
        foreach (Routine routine in coroutines.ToList())
        {
            if (coroutines.Contains(routine) && frame > routine.frame && Time.time >= routine.due - Epsilon)
            {
                Start(routine);
            }
        }
        foreach (var call in invokes.Where(i => Time.time >= i.due - Epsilon).ToList())
        {
            invokes.Remove(call);
            if (call.owner != null)
            {
                call.owner.Call(call.method);
            }
        }
        foreach (var destroy in destroys.Where(d => Time.time >= d.due - Epsilon).ToList())
        {
            destroys.Remove(destroy);
            Kill(destroy.target);
        }
        Input.EndFrame();
    }

    internal static List<GameObject> Live() => objects.Where(g => g.Live).ToList();

    // Start for the scripts that have not had it, then the message, as the engine does.
    static void Send(string message)
    {
        foreach (string call in new[] { "Start", message })
        {
            foreach (GameObject g in Live())
            {
                foreach (MonoBehaviour behaviour in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (behaviour.enabled && g.Live && !behaviour.destroyed && (call == message || !behaviour.started))
                    {
                        behaviour.started = true;
                        behaviour.Call(call);
                    }
                }
            }
        }
    }

    // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its time.
    internal static void Start(Routine routine)
    {
        if (!coroutines.Contains(routine))
        {
            coroutines.Add(routine);
        }
        if (!routine.body.MoveNext())
        {
            coroutines.Remove(routine);
            return;
        }
        routine.due = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
        routine.frame = frame;
    }

    // Awake and OnEnable for the scripts of an object and its children that are now live.
    internal static void Wake(GameObject g)
    {
        if (g.Live)
        {
            g.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Wake());
            foreach (Transform child in g.transform)
            {
                Wake(child.gameObject);
            }
        }
    }

    internal static void Kill(Object target)
    {
        if (target.destroyed)
        {
            return;
        }
        if (target is GameObject g)
        {
            foreach (Transform child in g.transform)
            {
                Kill(child.gameObject);
            }
            g.components.ForEach(c => c.destroyed = true);
            g.transform.parent?.children.Remove(g.transform);
            objects.Remove(g);
        }
        else if (target is Component component)
        {
            component.gameObject.components.Remove(component);
        }
        target.destroyed = true;
        coroutines.RemoveAll(r => r.owner.destroyed);
    }

    internal static IEnumerable<FieldInfo> Serialized(Type type)
    {
        for (Type t = type; t != typeof(Component); t = t.BaseType)
        {
            foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                {
                    yield return field;
                }
            }
        }
    }

    // Instantiate: a copy of the whole hierarchy; references inside it point at the copies.
    internal static GameObject Clone(GameObject original, Vector3? position, Quaternion rotation)
    {
        var map = new Dictionary<Object, Object>();
        GameObject copy = Copy(original, null, map);
        foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
        {
            foreach (FieldInfo field in Serialized(pair.Key.GetType()))
            {
                object value = field.GetValue(pair.Key);
                field.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out Object mapped) ? mapped : value);
            }
        }
        copy.transform.position = position ?? original.transform.position;
        copy.transform.rotation = position.HasValue ? rotation : original.transform.rotation;
        Wake(copy);
        return copy;
    }

    static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
    {
        var copy = new GameObject(original.name + (parent == null ? "(Clone)" : "")) { tag = original.tag, active = original.active };
        map[original] = copy;
        map[original.transform] = copy.transform;
        copy.transform.SetParent(parent);
        copy.transform.localPosition = original.transform.localPosition;
        copy.transform.localRotation = original.transform.localRotation;
        copy.transform.localScale = original.transform.localScale;
        foreach (Component component in original.components.Where(c => !(c is Transform)))
        {
            map[component] = copy.Attach(component.GetType());
        }
        foreach (Transform child in original.transform)
        {
            Copy(child.gameObject, copy.transform, map);
        }
        return copy;
    }
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float time { get; internal set; }
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

    public static void DrawRay(Vector3 start, Vector3 direction) { }
}

// A plain stand-in for the Unity engine, not the engine: components that only keep the state the
// scripts set (no rendering, sound or screen), input set by the host part, and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public class Camera : Behaviour { }

public class AudioListener : Behaviour
{
    public static bool pause;
}

public class AudioClip : Object { }

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public bool loop;
    public float volume = 1, pitch = 1;
    public Audio.AudioMixerGroup outputAudioMixerGroup;
    public bool isPlaying { get; private set; }

    /// <summary>
    /// Play only raises isPlaying in this stub; Unity also starts the clip sounding, and its
    /// isPlaying falls back once the clip ends.
    /// </summary>
    public void Play() => isPlaying = true;
}

public class Animator : Behaviour
{
    Dictionary<string, bool> bools = new Dictionary<string, bool>();

    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
}

public class ParticleSystem : Component
{
    public float duration = 1, startLifetime = 1;
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;
}

public class Material : Object { }

public class Renderer : Component
{
    public Material material;
}

// What a device would report; the host part sets it before each frame.
public static class Input
{
    static HashSet<string> buttons = new HashSet<string>();
    static bool mouseHeld, mouseDown, mouseUp;
    public static Vector3 mousePosition { get; private set; }

    public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
    /// <summary>
    /// The button argument is ignored in this stub, so every index reports the one mouse state,
    /// unlike Unity, which tracks each button apart.
    /// </summary>
    public static bool GetMouseButtonDown(int button) => mouseDown;
    public static bool GetMouseButtonUp(int button) => mouseUp;

    public static void SetButton(string buttonName, bool held)
    {
        if (held)
        {
            buttons.Add(buttonName);
        }
        else
        {
            buttons.Remove(buttonName);
        }
    }

    public static void SetMouse(bool held, Vector3 position)
    {
        mouseDown = held && !mouseHeld;
        mouseUp = !held && mouseHeld;
        mouseHeld = held;
        mousePosition = position;
    }

    internal static void EndFrame() => mouseDown = mouseUp = false;

    internal static void Reset()
    {
        buttons.Clear();
        SetMouse(false, Vector3.zero);
        mouseUp = false;
    }
}

// Kept in a small file beside the program.
public static class PlayerPrefs
{
    static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
    static Dictionary<string, int> values;

    static Dictionary<string, int> Values => values ??= File.Exists(path)
        ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
        : new Dictionary<string, int>();

    public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int value) ? value : defaultValue;
    public static void SetInt(string key, int value) => Values[key] = value;
    public static void Save() => File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
}

using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts from an empty world and builds what a scene would hold.
/// </summary>
public abstract class World
{
    protected World()
    {
        // Every test constructor clears the world first, so no object carries over from an earlier
        // test.
        Engine.Reset();
    }

    protected static T Make<T>(string name, Vector3 position, string tag = "Untagged") where T : Component => Level.Make<T>(name, position, tag);
    protected static GameObject Effect(string name) => Level.Prefab(name, "Untagged", typeof(ParticleSystem));

    protected static AudioManager Audio(params string[] names)
    {
        var g = new GameObject("Audio");
        // The object is kept inactive until sounds and mixerGroup are set, so AudioManager's Awake
        // runs only once these are filled.
        g.SetActive(false);
        var audio = g.AddComponent<AudioManager>();
        audio.mixerGroup = new UnityEngine.Audio.AudioMixerGroup();
        audio.sounds = names.Select(n => new Sound { name = n, clip = new AudioClip(), loop = true, volumeVariance = 0.2f, pitchVariance = 0.4f }).ToArray();
        g.SetActive(true);
        return audio;
    }

    /// <summary>
    /// First throws if the named sound does not exist, and AudioManager.instance must already be
    /// set.
    /// </summary>
    protected static bool Played(string sound) => AudioManager.instance.sounds.First(s => s.name == sound).source.isPlaying;

    protected static Attackable_Health Building(Vector3 position, float health)
    {
        var building = Make<Attackable_Health>("Building", position, "Attackable");
        // original_health is the cap for Heal and the base for the health ratio.
        building.health = building.original_health = health;
        building.gameObject.AddComponent<Renderer>().material = new Material { name = "brick" };
        // A 4-unit box gives projectiles something to hit.
        building.gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
        return building;
    }

    protected static Enemy_Health Enemy(Vector3 position, float health, string tag = "Enemy")
    {
        var enemy = Make<Enemy_Health>(tag, position, tag);
        enemy.health = health;
        enemy.gameObject.AddComponent<BoxCollider>();
        return enemy;
    }
}

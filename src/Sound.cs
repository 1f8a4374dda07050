using UnityEngine;

/// <summary>
/// One entry of AudioManager's list; AudioManager gives it its source.
/// </summary>
[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    public float volume = 1f;
    public float volumeVariance;
    public float pitch = 1f;
    public float pitchVariance;
    public bool loop;

    [HideInInspector]
    public AudioSource source;
}

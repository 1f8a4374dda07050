using UnityEngine;

/// <summary>
/// Keeps the sound setting (1 on, 0 muted) across runs.
/// </summary>
public class GameManager : MonoSingleton<GameManager>
{
    public int sound;

    private void Awake()
    {
        sound = PlayerPrefs.GetInt("sound", 1);
    }

    public void Save()
    {
        PlayerPrefs.SetInt("sound", sound);
        PlayerPrefs.Save();
    }
}

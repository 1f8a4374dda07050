/*
 * Sound service that keeps a single instance across scene loads and gives each Sound entry its own
 * AudioSource routed to one mixer group. Play looks a sound up by name and randomises its volume
 * and pitch around the configured values. Mute and UnMute save the setting through the game
 * manager and pause or resume all audio.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
public class AudioManager : MonoBehaviour
{
    public Button MuteButton;
    public Button UnMuteButton;
    public static AudioManager instance;
    public AudioMixerGroup mixerGroup;
    public Sound[] sounds;

    private void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.loop = s.loop;
            s.source.outputAudioMixerGroup = mixerGroup;
        }
    }
    public void Play(string sound)
    {
        Sound s = System.Array.Find(sounds, item => item.name == sound);
        if (s == null)
        {
            Debug.LogWarning("Sound: " + sound + " not found!");
            return;
        }
        // Example: volume 0.5 with volumeVariance 0.2 draws a factor between 0.9 and 1.1, so the
        // played volume lands between 0.45 and 0.55.
        s.source.volume = s.volume * (1f + Random.Range(-s.volumeVariance/2f, s.volumeVariance/2f));
        s.source.pitch = s.pitch * (1f + Random.Range(-s.pitchVariance/2f, s.pitchVariance/2f));
        s.source.Play();
    }
    public void Mute()
    {
        if(MuteButton != null)
        {
            GameManager.Instance.sound = 0;
            GameManager.Instance.Save();
            AudioListener.pause = true;
            MuteButton.gameObject.SetActive(false);
            UnMuteButton.gameObject.SetActive(true);
        }
    }
    public void UnMute()
    {
        if (UnMuteButton != null)
        {
            GameManager.Instance.sound = 1;
            GameManager.Instance.Save();
            AudioListener.pause = false;
            MuteButton.gameObject.SetActive(true);
            UnMuteButton.gameObject.SetActive(false);
            
        }
    }
}

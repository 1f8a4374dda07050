/*
 * Sets up the intro and main menu in code: a GameManager, an AudioManager whose mute and unmute
 * buttons call it, three named rocks, a main camera carrying the swipe scripts, a disabled intro
 * camera and a timed intro enemy. Facing and Swipe let the host read which rock the main camera
 * points at and feed it a drag.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Level;

/// <summary>
/// The intro and the main menu as their scene would hold them, and the player's swipes.
/// </summary>
public class MainMenu
{
    public AudioManager audio;
    public GameObject canvas, movieEnemy;
    public Transform[] rocks;
    public Camera mainCamera;
    public SwipeCaller swipes;
    public AnimationCamera intro;

    public MainMenu()
    {
        Make<GameManager>("GameManager", Vector3.zero);
        audio = Sounds();
        audio.MuteButton = Make<Button>("MuteButton", Vector3.zero);
        audio.UnMuteButton = Make<Button>("UnMuteButton", Vector3.zero);
        audio.MuteButton.onClick.AddListener(audio.Mute);
        audio.UnMuteButton.onClick.AddListener(audio.UnMute);
        audio.UnMuteButton.gameObject.SetActive(false);
        canvas = new GameObject("MainMenuCanvas");
        rocks = new[] { "Play", "Levels", "Settings" }.Select(n => new GameObject(n).transform).ToArray();
        for (int i = 0; i < 3; i++)
        {
            // For i = 0, 1 and 2, the rocks sit at x = -10, 0 and 10, all at z = 10.
            rocks[i].position = new Vector3(10 * i - 10, 0, 10);
        }
        mainCamera = Make<Camera>("MainCamera", Vector3.zero);
        mainCamera.gameObject.AddComponent<AudioListener>();
        swipes = mainCamera.gameObject.AddComponent<SwipeCaller>();
        swipes.swipeControls = mainCamera.gameObject.AddComponent<Swipe_Mechanics>();
        swipes.rocks = rocks;
        intro = Make<AnimationCamera>("IntroCamera", new Vector3(0, 5, -10));
        intro.gameObject.AddComponent<Camera>().enabled = false;
        intro.mainCamera = mainCamera;
        intro.mainMenuCanvas = canvas;
        movieEnemy = new GameObject("MovieEnemy");
        movieEnemy.SetActive(false);
        var movie = Make<AnimationMovieEnemy>("Movie", Vector3.zero);
        movie.spawnTime = 2;
        movie.enemies = new[] { movieEnemy };
    }

    /// <summary>
    /// Compares each rock's normalized position with the camera's forward, which treats the camera
    /// as if it were at the origin. Facing Play needs forward within 0.01 of (-0.71, 0, 0.71), and
    /// the result is null when no rock matches.
    /// </summary>
    public string Facing() => rocks.FirstOrDefault(r => Vector3.Distance(r.position.normalized, mainCamera.transform.forward) < 0.01f)?.name;

    public void Swipe(float drag)
    {
        Input.SetMouse(true, new Vector3(500, 300));
        Engine.Frame(0.1f);
        Input.SetMouse(false, new Vector3(500 + drag, 300));
        Engine.Run(0.3f);
    }
}

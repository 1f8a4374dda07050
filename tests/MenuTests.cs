using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class MenuTests : World
{
    [Fact]
    public void AudioManagerGivesEachSoundASourceAndPlaysItByName()
    {
        var group = new AudioMixerGroup();
        var audio = new GameObject("Audio");
        audio.SetActive(false);
        var manager = audio.AddComponent<AudioManager>();
        manager.mixerGroup = group;
        manager.sounds = new[] { new Sound { name = "Theme", clip = new AudioClip(), loop = true, volumeVariance = 0.2f, pitchVariance = 0.4f } };
        audio.SetActive(true);
        AudioSource source = manager.sounds[0].source;
        Assert.Same(manager.sounds[0].clip, source.clip);
        Assert.True(source.loop);
        Assert.Same(group, source.outputAudioMixerGroup);

        manager.Play("Theme");
        Assert.True(source.isPlaying);
        Assert.InRange(source.volume, 0.9f, 1.1f);
        Assert.InRange(source.pitch, 0.8f, 1.2f);

        var output = new StringWriter();
        System.Console.SetOut(output);
        manager.Play("Missing");
        Assert.Contains("Sound: Missing not found!", output.ToString());

        AudioManager second = Audio("Theme");
        Engine.Frame(0.1f);
        Assert.True(second == null);
        Assert.Same(manager, AudioManager.instance);
    }

    [Fact]
    public void MuteIsStoredForTheNextGameManager()
    {
        Make<GameManager>("GameManager", Vector3.zero);
        AudioManager audio = Audio();
        audio.MuteButton = Make<Button>("Mute", Vector3.zero);
        audio.UnMuteButton = Make<Button>("UnMute", Vector3.zero);
        audio.Mute();
        Assert.True(AudioListener.pause);
        Assert.False(audio.MuteButton.gameObject.activeSelf);
        Assert.True(audio.UnMuteButton.gameObject.activeSelf);
        Assert.Equal(0, Make<GameManager>("GameManager", Vector3.zero).sound);

        audio.UnMute();
        Assert.False(AudioListener.pause);
        Assert.True(audio.MuteButton.gameObject.activeSelf);
        Assert.False(audio.UnMuteButton.gameObject.activeSelf);
        Assert.Equal(1, Make<GameManager>("GameManager", Vector3.zero).sound);
    }

    static SwipeCaller Menu(Transform[] rocks)
    {
        Audio("MenuChange");
        var camera = Make<Camera>("MainCamera", Vector3.zero);
        camera.gameObject.AddComponent<AudioListener>();
        var menu = camera.gameObject.AddComponent<SwipeCaller>();
        menu.swipeControls = camera.gameObject.AddComponent<Swipe_Mechanics>();
        menu.rocks = rocks;
        return menu;
    }

    static void Swipe(float drag)
    {
        Input.SetMouse(true, new Vector3(500, 300));
        Engine.Frame(0.1f);
        Input.SetMouse(false, new Vector3(500 + drag, 300));
        Engine.Run(0.3f);
    }

    [Fact]
    public void SwipesTurnTheMenuFromRockToRockWithinTheEnds()
    {
        Transform[] rocks = Enumerable.Range(0, 3).Select(i => new GameObject("Rock").transform).ToArray();
        for (int i = 0; i < 3; i++)
        {
            rocks[i].position = new Vector3(10 * i - 10, 0, 10);
        }
        SwipeCaller menu = Menu(rocks);
        int Facing() => rocks.ToList().FindIndex(r => Vector3.Distance(r.position.normalized, menu.transform.forward) < 0.01f);
        Engine.Frame(0.1f);
        Assert.Equal(1, Facing());

        Swipe(-200);
        Assert.Equal(2, Facing());
        Assert.True(Played("MenuChange"));
        Swipe(-200);
        Assert.Equal(2, Facing());
        Swipe(200);
        Assert.Equal(1, Facing());
        Swipe(200);
        Swipe(200);
        Assert.Equal(0, Facing());
        Swipe(50);
        Assert.Equal(0, Facing());
    }

    [Fact]
    public void IntroHidesTheMenuForFiveSecondsAndShowsItsEnemies()
    {
        var canvas = new GameObject("Canvas");
        var enemy = new GameObject("Enemy");
        enemy.SetActive(false);
        var movie = Make<AnimationMovieEnemy>("Movie", Vector3.zero);
        movie.spawnTime = 2;
        movie.enemies = new[] { enemy };
        var intro = Make<AnimationCamera>("IntroCamera", Vector3.zero);
        intro.gameObject.AddComponent<Camera>().enabled = false;
        intro.mainMenuCanvas = canvas;
        SwipeCaller menu = Menu(new[] { canvas.transform, canvas.transform });
        intro.mainCamera = menu.GetComponent<Camera>();
        Engine.Frame(0.1f);
        Assert.False(canvas.activeSelf);
        Assert.True(intro.GetComponent<Camera>().enabled);
        Assert.False(intro.mainCamera.enabled || menu.enabled || menu.GetComponent<AudioListener>().enabled);
        Engine.Run(2);
        Assert.True(enemy.activeSelf);

        Engine.Run(3);
        Assert.True(canvas.activeSelf);
        Assert.True(intro.mainCamera.enabled && menu.enabled && menu.GetComponent<AudioListener>().enabled);
        Assert.True(intro == null);
    }

    [Fact]
    public void SpawnersPlaceTheirPrefabs()
    {
        GameObject[] prefabs = { Engine.Prefab("Stone"), Engine.Prefab("Blob"), Engine.Prefab("Mage") };
        var spawner = Make<SpawnManager>("SpawnManager", Vector3.zero);
        spawner.spawnPrefabs = prefabs.ToList();
        spawner.spawnPoint = new[] { new GameObject("Point").transform, new GameObject("Point").transform }.ToList();
        spawner.spawnPoint[1].position = new Vector3(5, 0, 5);
        spawner.spawnPoint[1].Rotate(0, 90, 0);
        SpawnManager.Instance.Spawn(1, 1);
        Transform Spawned(string name) => Object.FindObjectsOfType<Transform>().Single(t => t.name == name + "(Clone)");
        Assert.Equal("(5.0, 0.0, 5.0) (0.0, 90.0, 0.0)", Spawned("Blob").position + " " + Spawned("Blob").eulerAngles);

        var boss = Make<BossSpawnner>("BossSpawner", new Vector3(1, 2, 3));
        boss.bosses = prefabs;
        boss.maxBoss = 3;
        var ball = Make<Spawn_Colour_Ball>("BallSpawner", new Vector3(1, 2, 3));
        ball.colour_ball = Engine.Prefab("Ball");
        ball.x_offset = 1;
        ball.y_offset = 2;
        ball.z_offset = 3;
        Engine.Run(1);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name.EndsWith("(Clone)") && t.position.ToString() == "(1.0, 2.0, 3.0)" && t.name != "Mage(Clone)");
        Assert.Equal("(2.0, 4.0, 6.0)", Spawned("Ball").position.ToString());
        Engine.Run(4.5f);
        Assert.True(boss == null);
    }

    [Fact]
    public void WaveTextHidesFourSecondsAfterEachShowing()
    {
        var text = Make<WaveText>("Wave", Vector3.zero).gameObject;
        Engine.Run(3.9f);
        Assert.True(text.activeSelf);
        Engine.Run(0.2f);
        Assert.False(text.activeSelf);
        text.SetActive(true);
        Engine.Run(4.1f);
        Assert.False(text.activeSelf);
    }

    [Fact]
    public void HoldingDownTurnsTheView()
    {
        var view = Make<Arrows_Look_Around>("View", Vector3.zero);
        Input.SetButton("down", true);
        Engine.Run(0.2f);
        Input.SetButton("down", false);
        Engine.Run(0.2f);
        Assert.Equal(350, view.transform.eulerAngles.y, 2);
    }
}

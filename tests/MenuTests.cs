using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : World
{
    [Fact]
    public void AudioManagerGivesEachSoundASourceAndPlaysItByName()
    {
        AudioManager manager = Audio("Theme");
        AudioSource source = manager.sounds[0].source;
        Assert.Same(manager.sounds[0].clip, source.clip);
        Assert.True(source.loop);
        Assert.Same(manager.mixerGroup, source.outputAudioMixerGroup);

        manager.Play("Theme");
        Assert.True(source.isPlaying);
        // volumeVariance 0.2 and pitchVariance 0.4, set in World.Audio, allow 1 ± 0.1 for volume
        // and 1 ± 0.2 for pitch.
        Assert.InRange(source.volume, 0.9f, 1.1f);
        Assert.InRange(source.pitch, 0.8f, 1.2f);

        var output = new StringWriter();
        // The console is restored before the assertion, so a failure cannot leave later tests
        // writing into this buffer.
        System.IO.TextWriter console = System.Console.Out;
        System.Console.SetOut(output);
        manager.Play("Missing");
        System.Console.SetOut(console);
        Assert.Contains("Sound: Missing not found!", output.ToString());

        AudioManager second = Audio("Theme");
        Engine.Frame(0.1f);
        // Unity's == reports a destroyed object as null. Assert.Null would not see the duplicate
        // as gone.
        Assert.True(second == null);
        Assert.Same(manager, AudioManager.instance);
    }

    [Fact]
    public void MuteIsStoredForTheNextGameManager()
    {
        AudioManager audio = new MainMenu().audio;
        audio.MuteButton.onClick.Invoke();
        Assert.True(AudioListener.pause);
        Assert.False(audio.MuteButton.gameObject.activeSelf);
        Assert.True(audio.UnMuteButton.gameObject.activeSelf);
        // The mute state is read by a GameManager created afterwards: 0 after mute, 1 after
        // unmute.
        Assert.Equal(0, Make<GameManager>("GameManager", Vector3.zero).sound);

        audio.UnMuteButton.onClick.Invoke();
        Assert.False(AudioListener.pause);
        Assert.True(audio.MuteButton.gameObject.activeSelf);
        Assert.False(audio.UnMuteButton.gameObject.activeSelf);
        Assert.Equal(1, Make<GameManager>("GameManager", Vector3.zero).sound);
    }

    [Fact]
    public void IntroHidesTheMenuForFiveSecondsThenSwipesTurnItFromRockToRockWithinTheEnds()
    {
        var menu = new MainMenu();
        Engine.Frame(0.1f);
        Assert.False(menu.canvas.activeSelf);
        Assert.True(menu.intro.GetComponent<Camera>().enabled);
        // Only the intro camera runs at first. The main camera's AudioListener is off, so only one
        // listener is active.
        Assert.False(menu.mainCamera.enabled || menu.swipes.enabled || menu.mainCamera.GetComponent<AudioListener>().enabled);
        Engine.Run(2);
        Assert.True(menu.movieEnemy.activeSelf);
        // 2 + 3 seconds make the five-second intro. After that the menu is shown and the intro
        // object is destroyed.
        Engine.Run(3);
        Assert.True(menu.canvas.activeSelf);
        Assert.True(menu.mainCamera.enabled && menu.swipes.enabled && menu.mainCamera.GetComponent<AudioListener>().enabled);
        Assert.True(menu.intro == null);
        Assert.Equal("Levels", menu.Facing());

        // Negative swipes turn toward Settings and positive ones toward Play; each end stops
        // further turning. A swipe of 50 is too short to count.
        menu.Swipe(-200);
        Assert.Equal("Settings", menu.Facing());
        Assert.True(Played("MenuChange"));
        menu.Swipe(-200);
        Assert.Equal("Settings", menu.Facing());
        menu.Swipe(200);
        Assert.Equal("Levels", menu.Facing());
        menu.Swipe(200);
        menu.Swipe(200);
        Assert.Equal("Play", menu.Facing());
        menu.Swipe(50);
        Assert.Equal("Play", menu.Facing());
        menu.Swipe(-200);
        Assert.Equal("Levels", menu.Facing());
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
        // Both arguments are 1, so prefab 1 (Blob) is placed at point 1: (5, 0, 5), turned 90
        // degrees.
        SpawnManager.Instance.Spawn(1, 1);
        // Instantiate names each copy after its prefab with "(Clone)" appended.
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
        // Both spawners sit at (1, 2, 3). The ball is offset to (2, 4, 6), so the single clone
        // matched here is the boss. Mage clones are left out of this count.
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name.EndsWith("(Clone)") && t.position.ToString() == "(1.0, 2.0, 3.0)" && t.name != "Mage(Clone)");
        Assert.Equal("(2.0, 4.0, 6.0)", Spawned("Ball").position.ToString());
        // By 5.5 seconds in total, the boss spawner has destroyed itself.
        Engine.Run(4.5f);
        Assert.True(boss == null);
    }

    [Fact]
    public void WaveTextHidesFourSecondsAfterEachShowing()
    {
        var text = Make<WaveText>("Wave", Vector3.zero).gameObject;
        Engine.Run(3.9f);
        Assert.True(text.activeSelf);
        // The text hides between 3.9 and 4.1 seconds. Showing it again restarts the four seconds.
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
        // The second run checks that turning stops on release. A 350 yaw is the 10 degree turn,
        // because Unity reports yaw in 0 to 360.
        Engine.Run(0.2f);
        Assert.Equal(350, view.transform.eulerAngles.y, 2);
    }
}

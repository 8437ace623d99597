/*
 * Checks actions2's button methods and asyncLoader by calling them inside the Host frame loop and
 * reading back the objects, audio, URL, movie and screen settings, active scene, animator states,
 * PlayerPrefs and log. Build wires one actions2, named Actions, with the given objects, two clips
 * and fixed URL, movie and loading settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ActionsTests : Scene
{
    static actions2 Build(params GameObject[] objects)
    {
        return Add<actions2>(a =>
        {
            a.objects = objects;
            a.sounds = new[] { new AudioClip(), new AudioClip() };
            a.restoreSceneFunction = true;
            a.MoviePath = "intro.mp4";
            a.exitVideoOnTouch = true;
            a.UrlWebAddress = "https://example.org/";
            a.loadingIndicator = Inactive("Loading");
        }, "Actions");
    }

    [Fact]
    public void ButtonsSwitchObjectsAndSounds()
    {
        GameObject a = new GameObject("A"), b = Inactive("B");
        actions2 actions = Build(a, b);
        Host.Frame();
        // Object indexes are one-based: 1 is objects[0] (A) and 2 is objects[1] (B); index 0 acts
        // on the actions object itself, as the check after deactivateObject(0) shows.
        actions.deactivateObject(1);
        actions.activateObject(2);
        Assert.False(a.activeSelf);
        Assert.True(b.activeSelf);
        actions.toggleObject(1);
        actions.toggleObject(2);
        Assert.True(a.activeSelf);
        Assert.False(b.activeSelf);
        actions.deactivateObject(0);
        Assert.False(actions.gameObject.activeSelf);
        actions.gameObject.SetActive(true);

        // The test reads sources[n-1] as the source that playSound(n) uses, so playSound(1) must
        // put sounds[0] on sources[0].
        var sources = (AudioSource[])Object.FindObjectsOfType(typeof(AudioSource));
        actions.playSound(1);
        actions.playSound(2);
        Assert.Same(actions.sounds[0], sources[0].clip);
        Assert.True(sources[0].isPlaying && sources[1].isPlaying);
        actions.stopSound(1);
        Assert.False(sources[0].isPlaying);
        AudioSource other = Add<AudioSource>();
        other.Play();
        actions.stopAllSounds();
        Assert.False(sources[1].isPlaying || other.isPlaying);
    }

    [Fact]
    public void ButtonsLoadScenesOpenTheUrlAndPlayTheVideo()
    {
        actions2 actions = Build();
        Host.Frame();
        actions.openURL();
        Assert.Equal("https://example.org/", Application.openedURL);
        actions.playFullScreenVideo();
        Assert.Equal("intro.mp4", Handheld.moviePath);
        Assert.Equal(FullScreenMovieControlMode.CancelOnInput, Handheld.movieMode);
        // Playing the video turns the screen to landscape; 1.25 s later it is portrait again.
        Assert.Equal(ScreenOrientation.Landscape, Screen.orientation);
        Host.Run(1.25f);
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);

        // Loading is asynchronous: the first frame leaves the old scene active, and the second
        // loads Chapter1, whose objects replace the old ones, so no Actions object is left.
        actions.loadScene("Chapter1");
        Assert.Equal(1, Count("Loading"));
        Host.Frame();
        Assert.Equal("Scene", SceneManager.GetActiveScene().name);
        Host.Frame();
        Assert.Equal("Chapter1", SceneManager.GetActiveScene().name);
        Assert.Equal(0, Count("Actions"));

        actions = Build();
        new GameObject("Added");
        // reloadScene reloads the active scene, now Chapter1, without waiting a frame, dropping
        // objects made since, such as Added.
        actions.reloadScene();
        Assert.Equal("Chapter1", SceneManager.GetActiveScene().name);
        Assert.Equal(0, Count("Added"));
    }

    [Fact]
    public void ButtonsAnimateSavePrefsRestoreTheSceneAndLog()
    {
        GameObject a = new GameObject("A");
        Animator anim = a.AddComponent<Animator>();
        GameObject b = new GameObject("B");
        b.transform.position = new Vector3(1, 2, 3);
        actions2 actions = Build(a);
        Host.Frame();

        // Trace on A's Animator: 1.3 sets state 3; 1.4.2 sets 4, then 2 after 0.25 s; 1.5.p sets
        // 5, then returns to the 2 it held before; 13 and .3 change nothing.
        actions.startAnimation("1.3");
        Assert.Equal(3, anim.GetInteger("state"));
        actions.startAnimation("1.4.2");
        Assert.Equal(4, anim.GetInteger("state"));
        Host.Run(0.25f);
        Assert.Equal(2, anim.GetInteger("state"));
        actions.startAnimation("1.5.p");
        Assert.Equal(5, anim.GetInteger("state"));
        Host.Run(0.25f);
        Assert.Equal(2, anim.GetInteger("state"));
        actions.startAnimation("13");
        actions.startAnimation(".3");
        Assert.Equal(2, anim.GetInteger("state"));
        actions.stopAnimation(1);
        Assert.Equal(0, anim.GetInteger("state"));

        actions.ActiveAll();
        Assert.Equal(1, PlayerPrefs.GetInt("03BosqueDeLaDuquesa"));
        actions.resetGame();
        Assert.Equal(0, PlayerPrefs.GetInt("03BosqueDeLaDuquesa"));

        b.transform.position = Vector3.zero;
        b.transform.localScale = new Vector3(2, 2, 2);
        b.SetActive(false);
        // With restoreSceneFunction on, B gets back the active flag, the position (1, 2, 3) and
        // the scale (1, 1, 1) it had before the changes above.
        actions.restoreScene();
        Assert.True(b.activeSelf);
        Near(1, 2, 3, b.transform.position);
        Near(1, 1, 1, b.transform.localScale);

        actions.logMessage(b);
        Assert.Equal("B", Debug.logged[Debug.logged.Count - 1]);
    }

    [Fact]
    public void AsyncLoaderWaitsForTheMinimumTime()
    {
        // With minimunTime 5 the load waits: the old scene is still active at 4.75 s, and Menu is
        // active by 5.25 s.
        Add<asyncLoader>(l => { l.sceneName = "Menu"; l.minimunTime = 5; });
        Host.Run(4.75f);
        Assert.Equal("Scene", SceneManager.GetActiveScene().name);
        Host.Run(0.5f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }
}

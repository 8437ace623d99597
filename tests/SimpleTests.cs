/*
 * Small checks of single-purpose components, each built inactive or through Add so that its fields
 * are set before it wakes, then run for a frame or a set time. The checks cover VR switching,
 * movement along chosen axes, slider-driven rotation, timeline control and a flickering light.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using UnityEngine.XR;
using Xunit;

public class SimpleTests : Scene
{
    [Fact]
    public void ActivateVRTurnsVROnAndResetsTheAspect()
    {
        GameObject cam = Inactive();
        cam.AddComponent<Camera>().aspect = 2;
        cam.AddComponent<ActivateVR>();
        cam.SetActive(true);
        Host.Frame();
        Assert.True(XRSettings.enabled);
        // The aspect set to 2 beforehand comes back as 1920/1080, about 1.7778, compared to 4
        // digits.
        Assert.Equal(1920f / 1080, cam.GetComponent<Camera>().aspect, 4);
    }

    [Fact]
    public void DeactivateVRTurnsVROffAndResetsTheAspect()
    {
        // XR starts on so that turning it off can be observed.
        XRSettings.enabled = true;
        GameObject cam = Inactive();
        cam.AddComponent<Camera>().aspect = 2;
        cam.AddComponent<DeactivateVR>();
        cam.SetActive(true);
        Host.Frame();
        Assert.False(XRSettings.enabled);
        Assert.Equal(1920f / 1080, cam.GetComponent<Camera>().aspect, 4);
    }

    [Fact]
    public void CubesMovesAlongTheChosenAxes()
    {
        var cube = new GameObject("Cube");
        // Speed 2 for 0.5 s moves the cube 1 unit along each chosen axis, x and z, and leaves y at
        // 0.
        Add<CubesMoves>(m => { m.Objectmoves = cube; m.speed = 2; m.toX = true; m.toZ = true; });
        Host.Run(0.5f);
        Near(1, 0, 1, cube.transform.position);
    }

    [Fact]
    public void SunControlTurnsWithTheSliders()
    {
        Slider x = Add<Slider>(s => s.value = 30), y = Add<Slider>(s => s.value = 45);
        SunControl sun = Add<SunControl>(s => { s.sliderX = x; s.sliderY = y; });
        // changedX and changedY are called directly, and the slider values 30 and 45 become the x
        // and y angles.
        sun.changedX();
        sun.changedY();
        Host.Frame();
        Near(30, 45, 0, sun.transform.localEulerAngles);
    }

    [Fact]
    public void TimelineControllerActsOnTheDirectorOnEnableAndOnCall()
    {
        PlayableDirector director = Add<PlayableDirector>();
        // With disableAfterAction the object turns itself off right after acting on enable, which
        // is why the Enable helper can run a new action just by reactivating it.
        TimelineController timeline = Add<TimelineController>(t =>
        {
            t.playableDirector = director;
            t.actionOnEnable = TimelineController.Actions.play;
            t.disableAfterAction = true;
            t.TimeToJump = 7;
        });
        Assert.False(timeline.gameObject.activeSelf);
        Host.Run(1);
        Assert.Equal(PlayState.Playing, director.state);
        // One second of play puts the director at time 1.
        Assert.Equal(1, director.time, 3);

        void Enable(TimelineController.Actions action)
        {
            timeline.actionOnEnable = action;
            timeline.gameObject.SetActive(true);
        }
        // Jump sets the time to TimeToJump, 7; after Pause, a further second leaves it there.
        Enable(TimelineController.Actions.jump);
        Assert.Equal(7, director.time);
        timeline.Pause();
        Host.Run(1);
        Assert.Equal(7, director.time);
        Enable(TimelineController.Actions.resume);
        Assert.Equal(PlayState.Playing, director.state);
        // Restart rewinds to 0 and plays; stop leaves the director paused, and Play starts it
        // again.
        Enable(TimelineController.Actions.restart);
        Assert.Equal(0, director.time);
        Assert.Equal(PlayState.Playing, director.state);
        Enable(TimelineController.Actions.stop);
        Assert.Equal(PlayState.Paused, director.state);
        timeline.Play();
        Assert.Equal(PlayState.Playing, director.state);
    }

    [Fact]
    public void TwinkleLightDrawsTheIntensityBetweenItsBounds()
    {
        GameObject go = Inactive();
        Light light = go.AddComponent<Light>();
        TwinkleLight twinkle = go.AddComponent<TwinkleLight>();
        twinkle.minimumValue = 0.2f;
        twinkle.maximumValue = 0.8f;
        go.SetActive(true);
        var seen = new System.Collections.Generic.HashSet<float>();
        // All ten frames must stay within [0.2, 0.8] and give more than five distinct values, so
        // the intensity changes rather than sitting at one level.
        for (int i = 0; i < 10; i++)
        {
            Host.Frame();
            Assert.InRange(light.intensity, 0.2f, 0.8f);
            seen.Add(light.intensity);
        }
        Assert.True(seen.Count > 5);
    }
}

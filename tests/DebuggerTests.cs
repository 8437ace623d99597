/*
 * Tests Debugger's keys and dataset switching against the Vuforia stub. BuildDebugger writes Cars
 * and Boats device databases into a fresh StreamingAssets folder, makes main and AR camera prefabs
 * that are both tagged MainCamera, adds a Debugger set to load Cars, and runs one frame.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;

public class DebuggerTests : Scene
{
    static Debugger BuildDebugger()
    {
        // Each build gets a new temp folder, so DataSet.Exists finds only Cars and Boats, and
        // Planes stays missing.
        Application.streamingAssetsPath = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(Application.streamingAssetsPath, "Vuforia"));
        foreach (string name in new[] { "Cars", "Boats" })
            File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "Vuforia", name + ".xml"), "<QCARConfig/>");

        GameObject main = Host.Prefab("Main");
        main.tag = "MainCamera";
        main.AddComponent<Camera>();
        GameObject ar = Host.Prefab("AR");
        ar.tag = "MainCamera";
        ar.AddComponent<Camera>();
        // These start disabled; the tests expect the AR camera in use to have VuforiaBehaviour
        // enabled.
        ar.AddComponent<VuforiaBehaviour>().enabled = false;
        ar.AddComponent<DefaultInitializationErrorHandler>().enabled = false;
        ar.AddComponent<VideoBackgroundBehaviour>();
        Debugger debugger = Add<Debugger>(d => { d.datasetToLoad = "Cars"; d.MainCameraPrefab = main; d.ARCameraPrefab = ar; });
        Host.Frame();
        return debugger;
    }

    static ObjectTracker Tracker() { return TrackerManager.Instance.GetTracker<ObjectTracker>(); }

    static string[] Active() { return Tracker().GetActiveDataSets().Select(d => Path.GetFileNameWithoutExtension(d.Path)).ToArray(); }

    static void Press(KeyCode key)
    {
        Input.PressKey(key);
        Host.Run(0.5f);
    }

    [Fact]
    public void TheDebugKeysStartVuforiaAndSwapTheCameras()
    {
        // X before Vuforia starts: the tracker check logs, and the main camera comes back.
        BuildDebugger();
        Press(KeyCode.I);
        Press(KeyCode.X);
        Assert.Contains("OBJECT TRACKER NO DETECTADO, ABORTADO", Debug.logged);
        Assert.Equal(0, Count("AR(Clone)"));
        Assert.Equal(2, Count("Main(Clone)"));

        // Reset and rebuild, so the checks below start with no tracker because Vuforia has not
        // been started.
        Host.Reset();
        BuildDebugger();
        Assert.Equal("Main(Clone)", Camera.main.name);
        Assert.Null(Tracker());

        // A starts Vuforia with the Cars dataset active; S then stops the tracker, and Z swaps to
        // the AR camera while Cars stays active.
        Press(KeyCode.A);
        Assert.True(Tracker().IsActive);
        Assert.Equal(new[] { "Cars" }, Active());

        Press(KeyCode.S);
        Assert.False(Tracker().IsActive);
        Assert.Contains("OK: Vuforia Stopped", Debug.logged);

        Press(KeyCode.Z);
        Assert.Equal("AR(Clone)", Camera.main.name);
        Assert.True(Camera.main.GetComponent<VuforiaBehaviour>().enabled);
        Assert.Equal(new[] { "Cars" }, Active());

        // X goes back to the main camera, destroys the datasets and leaves no VuforiaBehaviour;
        // after I, an enabled one exists again.
        Press(KeyCode.X);
        Assert.Equal("Main(Clone)", Camera.main.name);
        Assert.Empty(Tracker().GetDataSets());
        Assert.Null(Object.FindObjectOfType<VuforiaBehaviour>());

        Press(KeyCode.I);
        Assert.True(Object.FindObjectOfType<VuforiaBehaviour>().enabled);
    }

    [Fact]
    public void OnlyTheMatchingDatasetsStayActive()
    {
        Debugger debugger = BuildDebugger();
        // Boats is added beside Cars; switching by name keeps only Boats with the tracker running;
        // an unknown name adds nothing, and switching to it leaves no dataset active.
        debugger.StartVuforia();
        debugger.ActivateTarget("Boats");
        Assert.Equal(new[] { "Cars", "Boats" }, Active());

        debugger.SwitchTargetByName("Boats");
        Assert.Equal(new[] { "Boats" }, Active());
        Assert.True(Tracker().IsActive);

        debugger.ActivateTarget("Planes");
        Assert.Equal(new[] { "Boats" }, Active());
        debugger.SwitchTargetByName("Planes");
        Assert.Empty(Active());
    }
}

/*
 * Checks a goal that, on activation, hides two canvases and returns the player to where it woke,
 * and the gyro check that chooses between the device gyroscope and tilt-and-drag camera control.
 * BuildGyroScene fills the shared camera and panel fields that the two gyro tests then read.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : Scene
{
    [Fact]
    public void AGoalHidesTheCanvasesAndCentresThePlayer()
    {
        // (1,2,3) is set before the player wakes and the move to (5,5,5) comes after; activating
        // the goal brings the player back to (1,2,3).
        PlayerManager player = Add<PlayerManager>(p => p.transform.position = new Vector3(1, 2, 3));
        player.transform.position = new Vector3(5, 5, 5);
        GameObject left = new GameObject("L"), right = new GameObject("R");
        // The goal is activated only after its fields are set, since its effect happens on
        // activation.
        GameObject goal = Inactive();
        GoalManager gm = goal.AddComponent<GoalManager>();
        gm.canvasL = left;
        gm.canvasR = right;
        gm.pm = player;
        goal.SetActive(true);
        Assert.False(left.activeSelf);
        Assert.False(right.activeSelf);
        Near(1, 2, 3, player.transform.position);
    }

    /// <summary>
    /// Set by BuildGyroScene and read by the gyro tests; xUnit creates a new instance for each
    /// test, so the values never carry over between tests.
    /// </summary>
    GameObject camera, panel;

    void BuildGyroScene(bool supportsGyroscope)
    {
        // Decides which branch IfGyroPresent takes; both camera components start disabled, so any
        // enabling comes from it.
        SystemInfo.supportsGyroscope = supportsGyroscope;
        camera = Inactive();
        camera.AddComponent<AcceleroGyro>().enabled = false;
        camera.AddComponent<MoveCamera>().enabled = false;
        camera.SetActive(true);
        panel = Inactive();
        Add<IfGyroPresent>(g => { g.detectgyro = true; g.acceGyroOff = camera; g.GyroPanel = panel; });
    }

    [Fact]
    public void WithAGyroTheGyroTakesOver()
    {
        BuildGyroScene(true);
        Assert.True(Input.gyro.enabled);
        Assert.False(camera.GetComponent<AcceleroGyro>().enabled);
        Assert.False(camera.GetComponent<MoveCamera>().enabled);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void WithoutAGyroTiltAndDragTurnTheCamera()
    {
        BuildGyroScene(false);
        Assert.False(Input.gyro.enabled);
        Assert.True(camera.GetComponent<AcceleroGyro>().enabled);
        Assert.True(camera.GetComponent<MoveCamera>().enabled);
        Assert.True(panel.activeSelf);

        // A tilt with equal -0.5 y and z components turns the camera to 45 degrees about x.
        Input.acceleration = new Vector3(0, -0.5f, -0.5f);
        Host.Frame();
        Near(45, 0, 0, camera.transform.localEulerAngles);

        // A 100 px mouse drag to the right turns the yaw to 350, which is -10 degrees, and a touch
        // moving -50 px then adds 5 back: 0.1 degree per pixel, opposite to the drag.
        Input.mouseButtons[0] = true;
        Input.mousePosition = new Vector3(100, 100, 0);
        Host.Frame();
        Input.mousePosition = new Vector3(200, 100, 0);
        Host.Frame();
        Near(45, 350, 0, camera.transform.localEulerAngles);

        Input.mouseButtons[0] = false;
        Input.touches.Add(new Touch { deltaPosition = new Vector2(-50, 0) });
        Host.Frame();
        Near(45, 355, 0, camera.transform.localEulerAngles);
    }
}

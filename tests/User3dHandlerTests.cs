/*
 * Tests dragging, placement on a plane and two-finger gestures of User3dHandler, with a main
 * camera at z = -10 and the model placed at (1, 1, 0). Drags are simulated by setting the mouse
 * position and sending the mouse messages, and touches by filling Input.touches and running a
 * frame. Horizontally, 108 px of mouse motion moves the model one unit, with the screen centre at
 * (960, 540).
 */
using UnityEngine;
using Xunit;
using Modes = User3dHandler.Modes;

public class User3dHandlerTests : Scene
{
    static User3dHandler Model(Modes mode, GameObject quad = null)
    {
        // The MainCamera tag makes this camera Camera.main.
        Camera cam = Add<Camera>(c => { c.tag = "MainCamera"; c.transform.position = new Vector3(0, 0, -10); });
        return Add<User3dHandler>(h => { h.mode = mode; h.QuadToSetDragPlane = quad; h.transform.position = new Vector3(1, 1, 0); }, "Model");
    }

    static void Drag(User3dHandler model, float x, float y, string message = "OnMouseDrag")
    {
        Input.mousePosition = new Vector3(x, y, 0);
        model.gameObject.SendMessage(message);
    }

    [Fact]
    public void ADragMovesTheModelWithoutAJumpAtTheClick()
    {
        User3dHandler model = Model(Modes.tridimensionalXY);
        // The press records where the pointer meets the model, so a drag at the same spot leaves
        // it at (1,1,0) instead of jumping to the pointer.
        Drag(model, 1100, 700, "OnMouseDown");
        Drag(model, 1100, 700);
        Near(1, 1, 0, model.transform.position);
        // 108 px right and 54 px up move the model 1 unit in x and 0.5 in y.
        Drag(model, 1208, 754);
        Near(2, 1.5f, 0, model.transform.position);

        // In XZ mode vertical motion goes to z: 20 px up here raises z by 1 while y stays at 1.5.
        model.mode = Modes.tridimensionalXZ;
        Drag(model, 1100, 700, "OnMouseDown");
        Drag(model, 1100, 700);
        Near(2, 1.5f, 0, model.transform.position);
        Drag(model, 1208, 720);
        Near(3, 1.5f, 1, model.transform.position);
    }

    [Fact]
    public void APressOnTheModelPutsItOnTheQuadsPlane()
    {
        GameObject quad = Inactive("Quad");
        quad.transform.position = new Vector3(0, 0, 2);
        // The vertices lie at local z 0, so the quad's plane sits at world z = 2.
        quad.AddComponent<MeshFilter>().mesh.vertices = new[] { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(-0.5f, 0.5f, 0) };
        quad.SetActive(true);
        User3dHandler model = Model(Modes.tridimensional2DPlane, quad);
        model.gameObject.AddComponent<Collider>();
        Input.mouseButtons[0] = true;
        // A held press 1.3 and 1.2 units (each times 108 px) from the screen centre places the
        // model at (1.3, 1.2, 2) on the quad's plane and hides the quad.
        Input.mousePosition = new Vector3(960 + 1.3f * 108, 540 + 1.2f * 108, 0);
        Host.Frame();
        Assert.False(quad.activeSelf);
        Near(1.3f, 1.2f, 2, model.transform.position);
    }

    /// <summary>
    /// Replaces all touches with two whose deltas are opposite, so each finger moves by spread in
    /// opposite directions and their distance changes by twice its length.
    /// </summary>
    static void Touches(Vector2 zero, Vector2 one, Vector2 spread = default)
    {
        Input.touches.Clear();
        Input.touches.Add(new Touch { position = zero, deltaPosition = new Vector2(-spread.x, -spread.y) });
        Input.touches.Add(new Touch { position = one, deltaPosition = spread });
        Host.Frame();
    }

    [Fact]
    public void TwoFingersPinchAndTwistTheModel()
    {
        User3dHandler model = Model(Modes.tridimensionalXY);
        model.enableScale = true;
        // The fingers go from 200 to 300 px apart and the scale becomes 2; from a scale of 0.4,
        // fingers closing from 200 to 100 px leave it at 0.4.
        Touches(new Vector2(800, 500), new Vector2(1100, 500), new Vector2(50, 0));
        Near(2, 2, 2, model.transform.localScale);
        model.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        Touches(new Vector2(900, 500), new Vector2(1000, 500), new Vector2(-50, 0));
        Near(0.4f, 0.4f, 0.4f, model.transform.localScale);

        model.enableScale = false;
        model.enableRotate = true;
        // Clearing the touches and running a frame ends the earlier gesture, so the next pair
        // starts a new one.
        Input.touches.Clear();
        Host.Frame();
        // The second finger swings from straight right of the first to (86.6, 50) from it, 30
        // degrees up on screen, which turns the model to 330 degrees about y; swinging 30 degrees
        // down instead gives 30.
        Touches(new Vector2(960, 540), new Vector2(1060, 540));
        Touches(new Vector2(960, 540), new Vector2(1046.6f, 590));
        Assert.Equal(330, model.transform.rotation.eulerAngles.y, 1);

        model.transform.rotation = Quaternion.identity;
        Input.touches.Clear();
        Host.Frame();
        Touches(new Vector2(960, 540), new Vector2(1060, 540));
        Touches(new Vector2(960, 540), new Vector2(1046.6f, 490));
        Assert.Equal(30, model.transform.rotation.eulerAngles.y, 1);
    }
}

using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its scene afresh on the stand-in, as the host would.
public abstract class Scene
{
    protected Scene() { Host.Reset(); }

    // A new object with component T, its fields set as the inspector would before it wakes.
    protected static T Add<T>(Action<T> set = null, string name = "Object") where T : Component, new()
    {
        var go = new GameObject(name);
        go.SetActive(false);
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        go.SetActive(true);
        return c;
    }

    protected static GameObject Inactive(string name = "Object")
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    protected static Text NewText(string text = "") { return Add<Text>(t => t.text = text); }

    protected static int Count(string name)
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Count(o => o.name == name);
    }

    protected static void Near(float x, float y, float z, Vector3 v, int digits = 2)
    {
        Assert.Equal(x, v.x, digits);
        Assert.Equal(y, v.y, digits);
        Assert.Equal(z, v.z, digits);
    }
}

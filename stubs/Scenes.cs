// Stand-in for Unity's scene loading. There are no scene files: loading a scene makes it the
// active one and clears the old scene's objects.
using System.IO;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;

        public string path { get { return "Assets/Scenes/" + name + ".unity"; } }
    }

    public static class SceneManager
    {
        internal static string active = "Scene";

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        public static Scene GetSceneAt(int index) { return GetActiveScene(); }

        public static void LoadScene(string sceneName)
        {
            Host.Unload();
            active = Path.GetFileNameWithoutExtension(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            Host.operations.Add(op);
            return op;
        }
    }
}

namespace UnityEngine
{
    // Reaches 0.9 on the next frame and holds there while allowSceneActivation is false; then
    // loads the scene on the following frame.
    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public bool allowSceneActivation = true;

        public bool isDone { get; private set; }

        public float progress { get; private set; }

        internal void Advance()
        {
            if (progress < 0.9f || !allowSceneActivation)
            {
                progress = 0.9f;
                return;
            }
            SceneManagement.SceneManager.LoadScene(scene);
            progress = 1;
            isDone = true;
            Host.operations.Remove(this);
        }
    }
}

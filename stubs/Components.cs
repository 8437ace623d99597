// Stand-in for Unity's built-in components (camera, physics, light, audio, animation, mesh),
// UI (Text, Slider), XR settings and Playables. There is no renderer or physics engine: the host
// plays those parts, and these components record or compute the plain results.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // An orthographic view along the camera's forward axis, Screen.height / 10 pixels a unit
    // (orthographic size 5); the screen z is the distance along that axis.
    public class Camera : Behaviour
    {
        public float aspect = 1;

        public static Camera main
        {
            get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        static float Unit { get { return Screen.height / 10f; } }

        public void ResetAspect() { aspect = (float)Screen.width / Screen.height; }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x * Unit + Screen.width / 2f, local.y * Unit + Screen.height / 2f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var local = new Vector3((position.x - Screen.width / 2f) / Unit, (position.y - Screen.height / 2f) / Unit, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.forward);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class Collision
    {
        public Collision(GameObject gameObject) { this.gameObject = gameObject; }

        public GameObject gameObject { get; private set; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;

        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        // Hits the nearest enabled collider, taken as an axis-aligned box of its object's scale.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
            {
                if (!c.enabled)
                    continue;
                Vector3 half = c.transform.lossyScale / 2, centre = c.transform.position;
                float near = 0, far = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float t1 = (centre[i] - half[i] - ray.origin[i]) / ray.direction[i];
                    float t2 = (centre[i] + half[i] - ray.origin[i]) / ray.direction[i];
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                // A ray whose origin lies inside a box hits it at distance 0 here, while Unity's
                // Raycast does not detect a collider that contains the ray's origin.
                if (near <= far && (hit.collider == null || near < hit.distance))
                    hit = new RaycastHit { collider = c, distance = near };
            }
            return hit.collider != null;
        }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // Mass 1; a Force acts for one physics step of 0.02 s.
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += mode == ForceMode.Force ? force * 0.02f : force;
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true here until Stop is called, while in Unity it turns false by itself
        /// when a clip that does not loop ends.
        /// </summary>
        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    // Every trigger or state change starts a one-second clip.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        float changedAt;

        public void SetTrigger(string name) { changedAt = Time.time; }

        public void SetInteger(string name, int value)
        {
            if (GetInteger(name) != value)
                changedAt = Time.time;
            integers[name] = value;
        }

        public int GetInteger(string name) { return integers.TryGetValue(name, out int v) ? v : 0; }

        /// <summary>
        /// layerIndex is ignored in this stub, so every layer reports the same time.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { normalizedTime = Time.time - changedAt };
        }
    }

    public class Mesh : Object
    {
        Vector3[] points = new Vector3[0];

        public Vector3[] vertices { get { return (Vector3[])points.Clone(); } set { points = (Vector3[])value.Clone(); } }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.XR
{
    public static class XRSettings
    {
        public static bool enabled;
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    // Its time runs while it plays.
    public class PlayableDirector : Behaviour
    {
        public double time;

        public PlayState state { get; private set; }

        public void Play() { state = PlayState.Playing; }

        public void Pause() { state = PlayState.Paused; }

        public void Resume() { state = PlayState.Playing; }

        public void Stop()
        {
            state = PlayState.Paused;
            time = 0;
        }

        void Update()
        {
            if (state == PlayState.Playing)
                time += Time.deltaTime;
        }
    }
}

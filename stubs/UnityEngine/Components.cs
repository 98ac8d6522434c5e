// Stand-in for the Unity engine: animator, renderers, audio, navigation and scene loading.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly HashSet<string> triggers = new HashSet<string>();

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        /// <summary>
        /// Triggers stay set here for good, unlike Unity, which resets a trigger once a transition
        /// consumes it.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class LineRenderer : Renderer
    {
    }

    /// <summary>Blank placeholder sound of a given length.</summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float startedAt;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }

        /// <summary>Until paused or stopped, or until the clip has played through when not looping.</summary>
        public bool isPlaying { get { return playing && (loop || clip == null || Time.unscaledTime - startedAt < clip.length); } }

        public void Play()
        {
            playing = true;
            startedAt = Time.unscaledTime;
        }

        public void Pause() { playing = false; }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Moves its transform straight toward the destination each frame, in x and z.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed { get; set; } = 3.5f;
        public Vector3 destination { get; private set; }
        public bool hasPath { get; private set; }

        public float remainingDistance
        {
            get
            {
                if (!hasPath) return 0;
                Vector3 d = destination - transform.position;
                // The distance left is a straight line on the ground (x, z), unlike Unity, which
                // measures along the path's corners.
                return new Vector3(d.x, 0, d.z).magnitude;
            }
        }

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled) return false;
            destination = target;
            hasPath = true;
            return true;
        }

        public void ResetPath() { hasPath = false; }

        internal void Move()
        {
            if (!hasPath) return;
            Vector3 pos = transform.position;
            Vector3 target = new Vector3(destination.x, pos.y, destination.z);
            if (target == pos) return;
            transform.forward = target - pos;
            // The agent moves straight at full speed with no acceleration, turning limit or
            // obstacle avoidance, unlike Unity's agent.
            transform.position = Vector3.MoveTowards(pos, target, speed * Time.deltaTime);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { EngineLoop.LoadAtEndOfFrame(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            EngineLoop.pendingAsync = new AsyncOperation { sceneName = sceneName };
            return EngineLoop.pendingAsync;
        }
    }
}

namespace UnityEngine
{
    /// <summary>Progress grows over a few frames, then the scene loads.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

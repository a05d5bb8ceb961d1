// Stand-in for the Unity engine's built-in components and assets (camera, audio, particles,
// renderers, animator, 2D physics, UI), so that the game's scripts run outside the engine.
// Nothing is drawn or heard: what would be is logged. There is no physics simulation; contacts
// come from the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AnimationClip : Object { }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Takes the first Camera on any active object, ignoring tag and enabled state, unlike
        /// Unity, which picks an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.ActiveObjects().Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, unlike Unity, where it clears once a non-looping clip
        /// ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            Debug.Log("Music plays: " + clip);
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log("Music stops");
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Debug.Log("Sound: " + clip);
    }

    public class ParticleSystem : Component
    {
        public void Play() => Debug.Log("Particles play: " + gameObject.name);
    }

    public class SpriteRenderer : Component
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class TextMesh : Component
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public struct AnimatorStateInfo
    {
        readonly string fullName;

        internal AnimatorStateInfo(string fullName, float normalizedTime)
        {
            this.fullName = fullName;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }

        public bool IsName(string name) => fullName == name;
    }

    // Each state plays for one second; a change of state starts it again.
    public partial class Animator : Behaviour
    {
        readonly Dictionary<string, int> parameters = new Dictionary<string, int>();
        string state;
        double elapsed;

        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;

        public void SetInteger(string name, int id) => parameters[name] = id;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state, (float)elapsed);

        internal void Advance()
        {
            var next = stateRule?.Invoke(p => parameters.TryGetValue(p, out var v) ? v : 0);
            if (next == state) elapsed += Time.deltaTime;
            else
            {
                state = next;
                elapsed = 0;
            }
        }
    }

    public enum ForceMode2D
    {
        Impulse = 1
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        /// <summary>
        /// Adds the force straight to velocity, ignoring mode and mass, unlike Unity, where an
        /// impulse adds force divided by mass.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
    }

    public class Collider2D : Behaviour { }

    public partial class Collision2D
    {
        public GameObject gameObject { get; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }

        public void SetNativeSize() { }
    }

    public class RawImage : Behaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> calls = new List<Action>();

            public void AddListener(Action call) => calls.Add(call);

            public void Invoke()
            {
                foreach (var call in calls.ToArray()) call();
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}

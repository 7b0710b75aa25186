// Unity engine stand-in: the built-in components the game uses: renderers, camera, audio and the
// Animator. Root motion: a controller holds, per bool parameter, the speed at which its clip moves
// the object forward. The Animator plays one state, the bool most recently turned on that is still
// on, and applies that state's speed times its own.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class Component
    {
        /// <summary>Per-frame work of a built-in component (animation, physics), after the scripts' Update.</summary>
        internal virtual void EngineUpdate() { }
    }

    public class Renderer : Component
    {
        [SerializeField] internal bool enabledValue = true;
        public bool enabled { get { return enabledValue; } set { enabledValue = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { var go = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault(); return go == null ? null : go.GetComponent<Camera>(); }
        }
        public Ray ScreenPointToRay(Vector3 point) { return new Ray(transform.position, transform.forward); }
    }

    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip() { }
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        /// <summary>The clips this source played, in order.</summary>
        public readonly List<AudioClip> Played = new List<AudioClip>();
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; Played.Add(clip); }
    }

    public class RuntimeAnimatorController : Object
    {
        /// <summary>Per bool parameter, the forward speed (units a second) of the clip it plays.</summary>
        public Dictionary<string, float> moveSpeeds = new Dictionary<string, float>();
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        RuntimeAnimatorController baseController;
        public AnimatorOverrideController() { }
        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return baseController; }
            set { baseController = value; moveSpeeds = new Dictionary<string, float>(value.moveSpeeds); }
        }
    }

    public class Animator : Behaviour
    {
        [SerializeField] RuntimeAnimatorController controller;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>The bools in the order they were last turned on; the state is the last one still on.</summary>
        readonly List<string> turnedOn = new List<string>();
        public float speed = 1;

        public RuntimeAnimatorController runtimeAnimatorController { get { return controller; } set { controller = value; } }

        public bool GetBool(string n) { return parameters.TryGetValue(n, out object v) && v is bool b && b; }
        public void SetBool(string n, bool v)
        {
            if (v && !GetBool(n)) { turnedOn.Remove(n); turnedOn.Add(n); }
            parameters[n] = v;
        }
        public int GetInteger(string n) { return parameters.TryGetValue(n, out object v) && v is int i ? i : 0; }
        public void SetInteger(string n, int v) { parameters[n] = v; }
        public float GetFloat(string n) { return parameters.TryGetValue(n, out object v) && v is float f ? f : 0; }
        public void SetFloat(string n, float v) { parameters[n] = v; }

        internal override void EngineUpdate()
        {
            if (!enabled || controller == null) return;
            string state = turnedOn.LastOrDefault(GetBool);
            float forward;
            if (state != null && controller.moveSpeeds.TryGetValue(state, out forward)) transform.Translate(Vector3.forward * forward * speed * Time.deltaTime, Space.Self);
        }
    }
}

// Stand-in for the Unity engine's built-in components that the scripts use: rendering, camera,
// animation, audio, particles and physics bodies. They hold and record what the scripts set;
// nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Material : Object
    {
        public readonly Dictionary<string, Vector2> TextureOffsets = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string name, Vector2 value) { TextureOffsets[name] = value; }
    }
    public class Renderer : Component { public bool enabled = true; public Material material = new Material(); }
    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main { get { GameObject g = GameObject.FindWithTag("MainCamera"); return g == null ? null : g.GetComponent<Camera>(); } }
        public static Camera current { get { return main; } }
        /// <summary>Screen to world as a camera at this transform looking forward with this field of view.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = 2f * p.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f), w = h * Screen.width / Screen.height;
            return transform.TransformPoint(new Vector3((p.x / Screen.width - 0.5f) * w, (p.y / Screen.height - 0.5f) * h, p.z));
        }
    }

    public class Canvas : Behaviour { public Camera worldCamera; }

    /// <summary>Particles: records whether it plays and how many were emitted.</summary>
    public class ParticleSystem : Component
    {
        public bool loop, isPlaying;
        public int emitted;
        public void Play() { isPlaying = true; }
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Stop(bool withChildren) { isPlaying = false; }
        public void Emit(int count) { emitted += count; }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    /// <summary>The legacy Animation component: records that it plays.</summary>
    public class Animation : Behaviour
    {
        public WrapMode wrapMode;
        public bool isPlaying;
        public bool Play() { isPlaying = true; return true; }
    }

    /// <summary>An animation event of a state's clip: the method sent to the animator's object at that time.</summary>
    [Serializable]
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    /// <summary>A state of the controller: its clip's length and events (the data gives them where a job needs them).</summary>
    [Serializable]
    public class AnimatorState
    {
        public string name;
        public float length = 1f;
        public bool loop;
        public List<AnimationEvent> events = new List<AnimationEvent>();
    }

    /// <summary>Records the parameters set and the state played. A state of the data plays from the
    /// first one on, while the animator is enabled, and sends its events when their time comes.</summary>
    public class Animator : Behaviour
    {
        public List<AnimatorState> states = new List<AnimatorState>();
        public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();
        public string PlayedState;
        AnimatorState current;
        float stateTime;

        public void Play(string stateName)
        {
            PlayedState = stateName;
            current = states.Find(s => s.name == stateName);
            stateTime = 0f;
        }
        public void SetTrigger(string name) { Parameters[name] = true; }
        public void ResetTrigger(string name) { Parameters.Remove(name); }
        public void SetInteger(string name, int value) { Parameters[name] = value; }
        public int GetInteger(string name) { object v; return Parameters.TryGetValue(name, out v) ? (int)v : 0; }
        public void SetFloat(string name, float value) { Parameters[name] = value; }

        internal void Tick(float deltaTime)
        {
            if (current == null && PlayedState == null && states.Count > 0) Play(states[0].name);
            if (current == null) return;
            float from = stateTime;
            stateTime += deltaTime;
            foreach (AnimationEvent e in current.events.ToArray())
                if (e.time > from && e.time <= stateTime && enabled && !destroyed) gameObject.SendMessage(e.functionName, null, SendMessageOptions.DontRequireReceiver);
            if (current.loop && stateTime >= current.length) stateTime -= current.length;
        }
    }

    /// <summary>Records what is played; nothing is heard.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public readonly List<AudioClip> Played = new List<AudioClip>();
        public void Play() { isPlaying = true; Played.Add(clip); }
        public void PlayOneShot(AudioClip oneShot) { Played.Add(oneShot); }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>A curve through its keys, straight between them.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
            return keys[keys.Length - 1].value;
        }
    }

    public enum KeyCode { None = 0, Space = 32, Escape = 27, Home = 278 }
}

namespace UnityEngine
{
    /// <summary>The renderer's global shader values: recorded, nothing is drawn.</summary>
    public static class Shader
    {
        public static readonly Dictionary<string, float> GlobalFloats = new Dictionary<string, float>();
        public static void SetGlobalFloat(string name, float value) { GlobalFloats[name] = value; }
    }
}

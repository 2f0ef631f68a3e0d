// Stand-in for UnityEngine.Input: touches, mouse and keys as the player program feeds them for
// the current frame (a finger is also seen as the mouse, as on a phone); no accelerometer.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        static readonly List<Touch> frameTouches = new List<Touch>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool mouseHeld, mouseDown, mouseUp;

        public static Vector3 mousePosition { get; private set; }
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static Touch[] touches { get { return frameTouches.ToArray(); } }
        public static int touchCount { get { return frameTouches.Count; } }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static float GetAxis(string axisName) { return 0f; }

        /// <summary>The player program: one finger's touch in the coming frame.</summary>
        public static void SetTouch(TouchPhase phase, Vector2 position)
        {
            frameTouches.Clear();
            frameTouches.Add(new Touch { phase = phase, position = position });
            mousePosition = position;
            mouseDown = phase == TouchPhase.Began;
            mouseUp = phase == TouchPhase.Ended || phase == TouchPhase.Canceled;
            mouseHeld = !mouseUp;
        }

        /// <summary>The player program: a key pressed in the coming frame.</summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        internal static void EndFrame()
        {
            frameTouches.Clear();
            keysDown.Clear();
            mouseDown = mouseUp = false;
        }
    }
}

// Stand-in for the Unity engine: Input, whose mouse, wheel and keys the host sets; the Down and Up states last the one frame of the change.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static Vector3 mouse;
        private static readonly bool[] held = new bool[3];
        private static readonly bool[] heldLastFrame = new bool[3];
        private static readonly bool[] pressedThisFrame = new bool[3];
        private static readonly bool[] releasedThisFrame = new bool[3];
        private static readonly HashSet<KeyCode> queuedKeys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> keysThisFrame = new HashSet<KeyCode>();
        private static float queuedScroll;
        private static float scrollThisFrame;

        public static Vector3 mousePosition
        {
            get { return mouse; }
        }

        // No touch screen: the game takes the mouse path.
        public static int touchCount
        {
            get { return 0; }
        }

        public static Touch GetTouch(int index)
        {
            return default(Touch);
        }

        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return pressedThisFrame[button]; }
        public static bool GetMouseButtonUp(int button) { return releasedThisFrame[button]; }
        public static bool GetKeyDown(KeyCode key) { return keysThisFrame.Contains(key); }
        public static bool GetButton(string buttonName) { return false; }
        public static bool GetButtonUp(string buttonName) { return false; }

        // The mouse wheel only; the other axes stay at rest.
        public static float GetAxis(string axisName)
        {
            return axisName == "Mouse ScrollWheel" ? scrollThisFrame : 0f;
        }

        // Host side: the mouse in screen pixels and the state of its left button.
        public static void SetMouse(Vector3 position, bool pressed)
        {
            mouse = position;
            held[0] = pressed;
        }

        // Host side: a key pressed for the next frame.
        public static void PressKey(KeyCode key)
        {
            queuedKeys.Add(key);
        }

        // Host side: the mouse wheel turned for the next frame.
        public static void Scroll(float delta)
        {
            queuedScroll = delta;
        }

        internal static void NewFrame()
        {
            scrollThisFrame = queuedScroll;
            queuedScroll = 0f;
            for (int i = 0; i < held.Length; i++)
            {
                pressedThisFrame[i] = held[i] && !heldLastFrame[i];
                releasedThisFrame[i] = !held[i] && heldLastFrame[i];
                heldLastFrame[i] = held[i];
            }
            keysThisFrame.Clear();
            keysThisFrame.UnionWith(queuedKeys);
            queuedKeys.Clear();
        }

        internal static void Reset()
        {
            mouse = Vector3.zero;
            queuedScroll = scrollThisFrame = 0f;
            for (int i = 0; i < held.Length; i++)
                held[i] = heldLastFrame[i] = pressedThisFrame[i] = releasedThisFrame[i] = false;
            queuedKeys.Clear();
            keysThisFrame.Clear();
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }
}

// Stand-in for UnityEngine.Input: touches, mouse and keys fed by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        // One finger at most; the mouse mirrors it.
        private static Touch? _touch;
        private static bool _mouseDown;
        private static bool _mouseUp;
        private static Vector3 _mousePosition;
        private static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();

        public static int touchCount
        {
            get { return _touch.HasValue ? 1 : 0; }
        }

        public static Vector3 mousePosition
        {
            get { return _mousePosition; }
        }

        public static Touch GetTouch(int index)
        {
            return _touch.Value;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && _mouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && _mouseUp;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _keysDown.Contains(key);
        }

        // The touch as the host feeds it, the mouse button with it; a move before a frame has
        // seen the touch begin keeps it Began.
        internal static void Feed(TouchPhase phase, Vector2 position)
        {
            if (phase == TouchPhase.Moved && _touch?.phase == TouchPhase.Began)
                phase = TouchPhase.Began;
            _touch = new Touch { phase = phase, position = position };
            _mousePosition = position;
            _mouseDown |= phase == TouchPhase.Began;
            _mouseUp |= phase == TouchPhase.Ended;
        }

        internal static void PressKey(KeyCode key)
        {
            _keysDown.Add(key);
        }

        // After a frame: Began and Moved become Stationary, an Ended touch is gone, presses are over.
        internal static void Advance()
        {
            if (_touch?.phase == TouchPhase.Ended)
                _touch = null;
            else if (_touch.HasValue)
                _touch = new Touch { phase = TouchPhase.Stationary, position = _touch.Value.position };
            _mouseDown = false;
            _mouseUp = false;
            _keysDown.Clear();
        }

        internal static void Reset()
        {
            _touch = null;
            _mousePosition = Vector3.zero;
            Advance();
        }
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }

        public Vector2 position { get; set; }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }
}

// Stand-in for UnityEngine.Input: keys held through the stand-in-only Input.SetKey (the host's input lines and
// the tests); Down lasts the one frame after the press. No pad is connected. Each change is also
// told to the user32 keyboard stand-in (stubs/user32), by Windows virtual-key code, for GetAsyncKeyState.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> downFrame = new Dictionary<KeyCode, int>();
        internal static KeyCode lastPressed = KeyCode.None;
        internal static int lastPressedFrame = -1;

        [DllImport("user32.dll")]
        static extern void SetKeyState(int vkey, int down);

        /// <summary>Stand-in only: presses (true) or releases (false) a key, seen from the next frame on.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down == held.Contains(key)) return;
            if (down)
            {
                held.Add(key);
                downFrame[key] = Time.frameCount + 1;
                lastPressed = key;
                lastPressedFrame = Time.frameCount + 1;
            }
            else held.Remove(key);
            int vk = VirtualKey(key);
            if (vk > 0) SetKeyState(vk, down ? 1 : 0);
        }

        internal static void BeginFrame() { }

        internal static void Reset()
        {
            foreach (KeyCode k in new List<KeyCode>(held)) SetKey(k, false);
            downFrame.Clear();
            lastPressed = KeyCode.None;
            lastPressedFrame = -1;
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { int f; return downFrame.TryGetValue(key, out f) && f == Time.frameCount; }

        public static bool anyKey { get { return held.Count > 0; } }
        public static bool anyKeyDown
        {
            get
            {
                foreach (int f in downFrame.Values) if (f == Time.frameCount) return true;
                return false;
            }
        }

        /// <summary>
        /// A name not in this switch gives no keys, so GetButton and GetButtonDown return false;
        /// Unity throws an ArgumentException for a button not set up in the Input Manager. None of
        /// these buttons reads a joystick button here.
        /// </summary>
        static KeyCode[] ButtonKeys(string buttonName)
        {
            switch (buttonName)
            {
                case "Submit": return new[] { KeyCode.Return, KeyCode.KeypadEnter };
                case "Cancel": return new[] { KeyCode.Escape };
                case "Jump": return new[] { KeyCode.Space };
                case "Fire1": return new[] { KeyCode.LeftControl, KeyCode.Mouse0 };
                case "Fire2": return new[] { KeyCode.LeftAlt, KeyCode.Mouse1 };
                default: return new KeyCode[0];
            }
        }

        public static bool GetButton(string buttonName) { foreach (KeyCode k in ButtonKeys(buttonName)) if (GetKey(k)) return true; return false; }
        public static bool GetButtonDown(string buttonName) { foreach (KeyCode k in ButtonKeys(buttonName)) if (GetKeyDown(k)) return true; return false; }

        /// <summary>
        /// Only the arrow keys drive the axes here, so A, D, W and S give 0, while Unity's default
        /// Input Manager also maps them; an unknown axis name gives 0 here, where Unity throws an
        /// ArgumentException.
        /// </summary>
        public static float GetAxisRaw(string axisName)
        {
            if (axisName == "Horizontal") return (GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) ? 1f : 0f);
            if (axisName == "Vertical") return (GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) ? 1f : 0f);
            return 0f;
        }


        static int VirtualKey(KeyCode key)
        {
            if (key >= KeyCode.A && key <= KeyCode.Z) return 65 + (key - KeyCode.A);
            if (key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9) return 48 + (key - KeyCode.Alpha0);
            if (key >= KeyCode.Keypad0 && key <= KeyCode.Keypad9) return 96 + (key - KeyCode.Keypad0);
            if (key >= KeyCode.F1 && key <= KeyCode.F15) return 112 + (key - KeyCode.F1);
            switch (key)
            {
                case KeyCode.Backspace: return 8;
                case KeyCode.Tab: return 9;
                case KeyCode.Return: return 13;
                case KeyCode.Pause: return 19;
                case KeyCode.CapsLock: return 20;
                case KeyCode.Escape: return 27;
                case KeyCode.Space: return 32;
                case KeyCode.PageUp: return 33;
                case KeyCode.PageDown: return 34;
                case KeyCode.End: return 35;
                case KeyCode.Home: return 36;
                case KeyCode.LeftArrow: return 37;
                case KeyCode.UpArrow: return 38;
                case KeyCode.RightArrow: return 39;
                case KeyCode.DownArrow: return 40;
                case KeyCode.Print: return 44;
                case KeyCode.Insert: return 45;
                case KeyCode.Delete: return 46;
                case KeyCode.LeftWindows: return 91;
                case KeyCode.RightWindows: return 92;
                case KeyCode.KeypadMultiply: return 106;
                case KeyCode.KeypadPlus: return 107;
                case KeyCode.KeypadMinus: return 109;
                case KeyCode.KeypadPeriod: return 110;
                case KeyCode.KeypadDivide: return 111;
                case KeyCode.Numlock: return 144;
                case KeyCode.ScrollLock: return 145;
                case KeyCode.LeftShift: return 160;
                case KeyCode.RightShift: return 161;
                case KeyCode.LeftControl: return 162;
                case KeyCode.RightControl: return 163;
                case KeyCode.LeftAlt: return 164;
                case KeyCode.RightAlt: return 165;
                case KeyCode.Semicolon: return 186;
                case KeyCode.Equals: return 187;
                case KeyCode.Comma: return 188;
                case KeyCode.Minus: return 189;
                case KeyCode.Period: return 190;
                case KeyCode.Slash: return 191;
                case KeyCode.BackQuote: return 192;
                case KeyCode.LeftBracket: return 219;
                case KeyCode.Backslash: return 220;
                case KeyCode.RightBracket: return 221;
                case KeyCode.Quote: return 222;
                default: return 0;
            }
        }
    }

    public enum EventType { MouseDown = 0, MouseUp = 1, KeyDown = 4, KeyUp = 5, Repaint = 7, Layout = 8 }

    /// <summary>Stand-in for IMGUI's Event: during OnGUI, Event.current is a key event for the key pressed this frame.</summary>
    public class Event
    {
        public static Event current { get; internal set; }
        public EventType type { get; set; }
        public KeyCode keyCode { get; set; }
        public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }

        /// <summary>
        /// OnGUI sees one event a frame here: KeyDown on the frame a key press shows, or Repaint
        /// otherwise. Unity also raises Layout and other events and calls OnGUI once for each.
        /// </summary>
        internal static Event ForFrame()
        {
            Event e = new Event();
            if (Input.lastPressedFrame == Time.frameCount && Input.lastPressed != KeyCode.None)
            {
                e.type = EventType.KeyDown;
                e.keyCode = Input.lastPressed;
            }
            else e.type = EventType.Repaint;
            return e;
        }
    }
}

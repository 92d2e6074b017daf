// Stand-in for Unity's Input System, not the package: the keyboard that the host presses, and
// actions whose 2D vector bindings are read at each step while their map is enabled.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public enum Key { A, D, I, K, L, O, P, S, W, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, LeftShift, RightShift, RightCtrl }

    public class KeyControl
    {
        internal bool down, pending;
        public bool isPressed => down;
        /// <summary>True for the first step that the key is down.</summary>
        public bool wasPressedThisFrame { get; internal set; }
    }

    public class Keyboard
    {
        readonly Dictionary<Key, KeyControl> keys = new Dictionary<Key, KeyControl>();
        public static Keyboard current { get; } = new Keyboard();

        public KeyControl this[Key key] => keys.TryGetValue(key, out KeyControl control) ? control : keys[key] = new KeyControl();

        public void Press(Key key)
        {
            KeyControl control = this[key];
            control.pending |= !control.down;
            control.down = true;
        }

        public void Release(Key key) => this[key].down = this[key].pending = false;

        internal void ReleaseAll() => keys.Keys.ToList().ForEach(Release);

        internal void Update()
        {
            foreach (KeyControl control in keys.Values)
            {
                control.wasPressedThisFrame = control.pending;
                control.pending = false;
            }
        }
    }

    public class InputAction
    {
        public struct CallbackContext
        {
            internal object value;
            public TValue ReadValue<TValue>() where TValue : struct => (TValue)value;
        }

        internal readonly Dictionary<string, Key> parts = new Dictionary<string, Key>();
        Vector2 value;
        public string name { get; internal set; }
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        float Part(string part) => parts.TryGetValue(part, out Key key) && Keyboard.current[key].isPressed ? 1f : 0f;

        /// <summary>Raises performed when the value changes to non-zero, canceled when it goes back to zero.</summary>
        internal void Update()
        {
            Vector2 read = new Vector2(Part("Right") - Part("Left"), Part("Up") - Part("Down"));
            read.Normalize();
            if (read.x == value.x && read.y == value.y)
            {
                return;
            }
            value = read;
            CallbackContext context = new CallbackContext { value = read };
            (read.x != 0f || read.y != 0f ? performed : canceled)?.Invoke(context);
        }

        internal void Reset() => value = Vector2.zero;
    }

    public class InputActionMap
    {
        static readonly List<InputActionMap> enabled = new List<InputActionMap>();
        internal readonly List<InputAction> actions = new List<InputAction>();

        public InputActionMap(string name) => this.name = name;
        public string name { get; }

        public InputAction FindAction(string actionName) => actions.FirstOrDefault(a => a.name == actionName);

        public void Enable()
        {
            if (!enabled.Contains(this))
            {
                enabled.Add(this);
            }
        }

        public void Disable()
        {
            enabled.Remove(this);
            // Resets the value without raising canceled, unlike Unity, where disabling an action
            // that is in progress cancels it.
            actions.ForEach(a => a.Reset());
        }

        internal static void UpdateEnabled() => enabled.ToList().ForEach(map => map.actions.ForEach(a => a.Update()));
    }

    public static class InputActionSetupExtensions
    {
        public static InputAction AddAction(this InputActionMap map, string name)
        {
            InputAction action = new InputAction { name = name };
            map.actions.Add(action);
            return action;
        }

        /// <summary>Only the "2DVector" composite, whose parts are Up, Down, Left and Right.</summary>
        public static CompositeSyntax AddCompositeBinding(this InputAction action, string composite) => new CompositeSyntax(action);

        public struct CompositeSyntax
        {
            readonly InputAction action;
            internal CompositeSyntax(InputAction action) => this.action = action;

            /// <summary>binding is a keyboard path such as "&lt;Keyboard&gt;/w".</summary>
            public CompositeSyntax With(string name, string binding)
            {
                // A key name missing from Key makes Enum.Parse throw, and the device part of the
                // path is ignored, unlike Unity, which binds any control of the named device.
                action.parts[name] = (Key)Enum.Parse(typeof(Key), binding.Substring(binding.IndexOf('/') + 1), true);
                return this;
            }
        }
    }
}

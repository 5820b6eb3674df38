// Stands in for the Input System package: action maps, actions with bindings and composites, and a
// keyboard and mouse whose controls the host presses and releases.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public enum InputActionType
    {
        Value,
        Button,
    }

    public enum InputActionPhase
    {
        Disabled,
        Waiting,
        Started,
        Performed,
        Canceled,
    }

    public class InputControl
    {
        internal object value;

        public string name { get; internal set; }
        public InputDevice device { get; internal set; }
        /// <summary>
        /// In this stub the path has binding form, &lt;Keyboard&gt;/space, and an action matches a
        /// binding only by exact string equality. The Input System gives control paths as
        /// /Keyboard/space and resolves binding paths through layouts, so usages, wildcards or
        /// other path forms never match here.
        /// </summary>
        public string path => $"<{device.name}>/{name}";
    }

    public class ButtonControl : InputControl
    {
        public bool isPressed => value is float f && f >= 0.5f;
    }

    public class InputDevice
    {
        private readonly Dictionary<string, InputControl> _controls = new();

        public string name { get; }

        protected InputDevice(string name, IEnumerable<string> buttons)
        {
            this.name = name;
            foreach (var button in buttons)
                Add(new ButtonControl(), button, 0f);
        }

        protected T Add<T>(T control, string name, object value) where T : InputControl
        {
            control.name = name;
            control.device = this;
            control.value = value;
            _controls[name] = control;
            return control;
        }

        /// <summary>
        /// Lets go of every control without telling any action.
        /// </summary>
        internal void Clear()
        {
            foreach (var control in _controls.Values)
                control.value = control.value is Vector2 ? Vector2.zero : 0f;
        }

        public bool Has(string control) => _controls.ContainsKey(control);
        public void Press(string control) => Set(control, 1f);
        public void Release(string control) => Set(control, 0f);

        protected void Set(string control, object value)
        {
            _controls[control].value = value;
            InputSystem.Changed(_controls[control]);
        }
    }

    public class Keyboard : InputDevice
    {
        private static readonly string[] Keys =
        {
            "space", "enter", "escape", "leftShift", "upArrow", "downArrow", "leftArrow", "rightArrow",
        };

        public static Keyboard current { get; } = new();

        private Keyboard()
            : base("Keyboard", Keys.Concat(Enumerable.Range('a', 26).Select(c => ((char)c).ToString())))
        {
        }
    }

    public class Mouse : InputDevice
    {
        public static Mouse current { get; } = new();

        public ButtonControl leftButton { get; }

        private Mouse()
            : base("Mouse", new string[0])
        {
            leftButton = Add(new ButtonControl(), "leftButton", 0f);
            Add(new InputControl(), "delta", Vector2.zero);
        }

        /// <summary>
        /// One movement: the delta holds for the event, then falls back to zero.
        /// </summary>
        public void Move(Vector2 delta)
        {
            Set("delta", delta);
            Set("delta", Vector2.zero);
        }
    }

    public static class InputSystem
    {
        private static readonly List<InputAction> _enabled = new();

        internal static void Enabled(InputAction action, bool on)
        {
            if (on)
                _enabled.Add(action);
            else
                _enabled.Remove(action);
        }

        /// <summary>
        /// Actions react inside the Press, Release or Move call that changed the control, so their
        /// callbacks run before that call returns. The Input System instead queues input as events
        /// and runs actions during its next update.
        /// </summary>
        internal static void Changed(InputControl control)
        {
            foreach (var action in _enabled.ToList())
                action.Refresh(control);
        }

        internal static void Reset()
        {
            _enabled.Clear();
            Keyboard.current.Clear();
            Mouse.current.Clear();
        }
    }

    public sealed class InputActionMap
    {
        private readonly List<InputAction> _actions = new();

        public string name { get; }

        public InputActionMap(string name = null) => this.name = name;

        public InputAction AddAction(string name, InputActionType type = default, string binding = null)
        {
            var action = new InputAction(name, type);
            if (binding != null)
                action.AddBinding(binding);
            _actions.Add(action);
            return action;
        }

        public void Enable() => _actions.ForEach(a => a.Enable());
        public void Disable() => _actions.ForEach(a => a.Disable());
    }

    public sealed class InputAction
    {
        /// <summary>
        /// A binding path, or a 2D vector composite's parts by direction.
        /// </summary>
        internal sealed class Binding
        {
            public string path;
            public Dictionary<string, string> parts;
        }

        public struct CompositeSyntax
        {
            private readonly Binding _binding;

            internal CompositeSyntax(Binding binding) => _binding = binding;

            public CompositeSyntax With(string name, string binding)
            {
                _binding.parts[name.ToLowerInvariant()] = binding;
                return this;
            }
        }

        public struct CallbackContext
        {
            internal object value;

            public InputActionPhase phase { get; internal set; }
            public InputControl control { get; internal set; }

            public T ReadValue<T>() where T : struct => (T)value;
        }

        private readonly List<Binding> _bindings = new();
        private readonly Dictionary<string, float> _pressed = new();

        public string name { get; }
        public InputActionType type { get; }
        public bool enabled { get; private set; }
        public InputActionPhase phase { get; private set; } = InputActionPhase.Disabled;

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        internal InputAction(string name, InputActionType type)
        {
            this.name = name;
            this.type = type;
        }

        public void AddBinding(string path) => _bindings.Add(new Binding { path = path });

        /// <summary>
        /// The composite argument is ignored, and every composite here acts as a 2D vector read
        /// from right, left, up and down parts. The Input System resolves the name to a composite
        /// type, such as 1DAxis or 2DVector.
        /// </summary>
        public CompositeSyntax AddCompositeBinding(string composite)
        {
            var binding = new Binding { parts = new Dictionary<string, string>() };
            _bindings.Add(binding);
            return new CompositeSyntax(binding);
        }

        public void Enable()
        {
            if (enabled)
                return;
            enabled = true;
            phase = InputActionPhase.Waiting;
            InputSystem.Enabled(this, true);
        }

        /// <summary>
        /// Disabling an action in progress cancels it.
        /// </summary>
        public void Disable()
        {
            if (!enabled)
                return;
            enabled = false;
            InputSystem.Enabled(this, false);
            if (phase is InputActionPhase.Started or InputActionPhase.Performed)
                Raise(canceled, InputActionPhase.Canceled, null, type == InputActionType.Button ? 0f : Vector2.zero);
            phase = InputActionPhase.Disabled;
            _pressed.Clear();
        }

        internal void Refresh(InputControl control)
        {
            if (!enabled || !_bindings.Any(b => b.path == control.path || (b.parts?.ContainsValue(control.path) ?? false)))
                return;
            if (control.value is float amount)
                _pressed[control.path] = amount;
            object value = control.value is Vector2 ? control.value : Compute();
            float actuation = value is Vector2 v ? v.magnitude : (float)value;
            bool active = phase is InputActionPhase.Started or InputActionPhase.Performed;

            if (type == InputActionType.Button ? actuation >= 0.5f && !active : actuation > 0 && !active)
            {
                Raise(started, InputActionPhase.Started, control, value);
                Raise(performed, InputActionPhase.Performed, control, value);
            }
            else if (active && (type == InputActionType.Button ? actuation < 0.5f : actuation == 0))
            {
                Raise(canceled, InputActionPhase.Canceled, control, value);
                phase = InputActionPhase.Waiting;
            }
            else if (active && type == InputActionType.Value)
            {
                Raise(performed, InputActionPhase.Performed, control, value);
            }
        }

        /// <summary>
        /// A button action takes its most pressed binding; a composite gives right minus left and up
        /// minus down, normalized.
        /// </summary>
        private object Compute()
        {
            float Read(string path) => path != null && _pressed.TryGetValue(path, out float f) ? f : 0f;
            if (type == InputActionType.Button)
                return _bindings.Select(b => Read(b.path)).DefaultIfEmpty(0f).Max();
            float Part(string part) => _bindings.Where(b => b.parts != null).Select(b => Read(b.parts.GetValueOrDefault(part))).DefaultIfEmpty(0f).Max();
            var vector = new Vector2(Part("right") - Part("left"), Part("up") - Part("down"));
            return vector.magnitude > 1 ? vector.normalized : vector;
        }

        private void Raise(Action<CallbackContext> callback, InputActionPhase newPhase, InputControl control, object value)
        {
            phase = newPhase;
            callback?.Invoke(new CallbackContext { phase = newPhase, control = control, value = value });
        }
    }
}

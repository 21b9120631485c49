// Stand-in for Unity's Input System package (UnityEngine.InputSystem), not the package itself: an action reads the value
// that the host holds for its name, as a keyboard or stick would give it, while the action is enabled.
using System.Collections.Generic;

namespace UnityEngine.InputSystem;

public enum InputActionType
{
    Value,
    Button,
}

public class InputAction
{
    private static readonly Dictionary<string, object> held = new();
    private bool enabled;

    public InputAction(string name, InputActionType type)
    {
        this.name = name;
        this.type = type;
    }

    public string name { get; }
    public InputActionType type { get; }

    public static void Hold(string actionName, object value) => held[actionName] = value;

    public void Enable() => enabled = true;
    public void Disable() => enabled = false;
    public T ReadValue<T>() where T : struct => enabled && held.TryGetValue(name, out var value) ? (T)value : default;

    public struct CallbackContext
    {
        public InputAction action { get; set; }
        public T ReadValue<T>() where T : struct => action.ReadValue<T>();
    }
}

using UnityEngine.InputSystem;

// The game's input actions, as Unity generates them from its input actions asset: the map Player.
public class PlayerInputActions
{
    public PlayerActions Player { get; } = new PlayerActions();

    public class PlayerActions
    {
        public InputAction Movement { get; } = new InputAction("Movement", InputActionType.Value);
        public InputAction ShootBasic { get; } = new InputAction("ShootBasic", InputActionType.Button);

        public void Enable()
        {
            Movement.Enable();
            ShootBasic.Enable();
        }

        public void Disable()
        {
            Movement.Disable();
            ShootBasic.Disable();
        }
    }

    public interface IPlayerActions
    {
        void OnMovement(InputAction.CallbackContext context);
        void OnShootBasic(InputAction.CallbackContext context);
    }
}

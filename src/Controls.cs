using UnityEngine.InputSystem;

/// <summary>
/// Input actions of the game: the Gameplay map's Move action reads W, A, S and D as a 2D vector.
/// </summary>
public class Controls
{
    public GameplayActions Gameplay;

    public Controls()
    {
        InputActionMap map = new InputActionMap("Gameplay");
        map.AddAction("Move").AddCompositeBinding("2DVector")
            .With("Up", "<Keyboard>/w")
            .With("Left", "<Keyboard>/a")
            .With("Down", "<Keyboard>/s")
            .With("Right", "<Keyboard>/d");
        Gameplay = new GameplayActions(map);
    }

    public struct GameplayActions
    {
        private InputActionMap map;
        public GameplayActions(InputActionMap map) { this.map = map; }
        public InputAction Move => map.FindAction("Move");
        public void Enable() { map.Enable(); }
        public void Disable() { map.Disable(); }
    }
}

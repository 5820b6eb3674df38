/*
 * Builds two Input System action maps in code, Gameplay and Puzzle, each wrapped in a class that
 * exposes Enable, Disable and SetCallbacks. A listener implements the matching interface, and
 * SetCallbacks routes every phase of each action to that listener's method through Bind. Both maps
 * are created when a GameInput is constructed, and nothing here enables either, so the caller
 * decides which one is active.
 */
using System;
using UnityEngine.InputSystem;

namespace ixtador.brasatra
{
    /// <summary>
    /// The game's two action maps: Gameplay while walking about, Puzzle while a puzzle has the focus.
    /// </summary>
    public class GameInput
    {
        public interface IGameplayActions
        {
            void OnMove(InputAction.CallbackContext context);
            void OnLook(InputAction.CallbackContext context);
            void OnJump(InputAction.CallbackContext context);
            void OnSprint(InputAction.CallbackContext context);
            void OnUse(InputAction.CallbackContext context);
        }

        public interface IPuzzleActions
        {
            void OnMove(InputAction.CallbackContext context);
            void OnExit(InputAction.CallbackContext context);
            void OnConfirm(InputAction.CallbackContext context);
        }

        public class GameplayActions
        {
            /// <summary>
            /// A new map starts disabled, so Enable must be called before any of these actions
            /// fire.
            /// </summary>
            private readonly InputActionMap _map = new("Gameplay");
            private readonly InputAction _move, _look, _jump, _sprint, _use;

            public GameplayActions()
            {
                // Move is a value action fed by a 2D composite of W, S, A and D.
                _move = _map.AddAction("Move", InputActionType.Value);
                AddDirections(_move, "w", "s", "a", "d");
                // Look reads the mouse's movement since the last update.
                _look = _map.AddAction("Look", InputActionType.Value, "<Mouse>/delta");
                _jump = _map.AddAction("Jump", InputActionType.Button, "<Keyboard>/space");
                _sprint = _map.AddAction("Sprint", InputActionType.Button, "<Keyboard>/leftShift");
                _use = _map.AddAction("Use", InputActionType.Button, "<Keyboard>/e");
            }

            public void Enable() => _map.Enable();
            public void Disable() => _map.Disable();

            /// <summary>
            /// Each call adds handlers and none are ever removed, so calling it twice with the same
            /// listener delivers every event twice.
            /// </summary>
            public void SetCallbacks(IGameplayActions instance)
            {
                Bind(_move, instance.OnMove);
                Bind(_look, instance.OnLook);
                Bind(_jump, instance.OnJump);
                Bind(_sprint, instance.OnSprint);
                Bind(_use, instance.OnUse);
            }
        }

        public class PuzzleActions
        {
            private readonly InputActionMap _map = new("Puzzle");
            private readonly InputAction _move, _exit, _confirm;

            public PuzzleActions()
            {
                _move = _map.AddAction("Move", InputActionType.Value);
                AddDirections(_move, "w", "s", "a", "d");
                // Puzzle Move takes both W/A/S/D and the arrow keys through two composites on one
                // action.
                AddDirections(_move, "upArrow", "downArrow", "leftArrow", "rightArrow");
                _exit = _map.AddAction("Exit", InputActionType.Button, "<Keyboard>/escape");
                _confirm = _map.AddAction("Confirm", InputActionType.Button, "<Keyboard>/space");
                // Confirm is bound to space and, through a second binding, to enter.
                _confirm.AddBinding("<Keyboard>/enter");
            }

            public void Enable() => _map.Enable();
            public void Disable() => _map.Disable();

            public void SetCallbacks(IPuzzleActions instance)
            {
                Bind(_move, instance.OnMove);
                Bind(_exit, instance.OnExit);
                Bind(_confirm, instance.OnConfirm);
            }
        }

        /// <summary>
        /// Both maps are built along with the GameInput object, and neither is enabled here.
        /// </summary>
        public GameplayActions Gameplay { get; } = new();
        public PuzzleActions Puzzle { get; } = new();

        private static void AddDirections(InputAction action, string up, string down, string left, string right)
        {
            action.AddCompositeBinding("2DVector")
                .With("Up", "<Keyboard>/" + up)
                .With("Down", "<Keyboard>/" + down)
                .With("Left", "<Keyboard>/" + left)
                .With("Right", "<Keyboard>/" + right);
        }

        /// <summary>
        /// Hands the action's started, performed and canceled callbacks to the one method.
        /// </summary>
        private static void Bind(InputAction action, Action<InputAction.CallbackContext> callback)
        {
            // A handler gets each press in up to three phases, so it must read context.phase or
            // the value; canceled marks a release, or Move returning to zero.
            action.started += callback;
            action.performed += callback;
            action.canceled += callback;
        }
    }
}

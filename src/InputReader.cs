/*
 * Turns GameInput action callbacks into C# events for gameplay and puzzle listeners. It implements
 * both action-map callback interfaces, and each handler checks the input phase and the current
 * GameState read from the shared GameStateSO, so events fire only in the matching state. Two gates
 * apply: the Enable methods choose which action map receives input at all, and the state check
 * filters within it. OnEnable must run before any Enable or Disable method, since it builds the
 * GameInput those methods use.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;

namespace ixtador.brasatra
{
    [CreateAssetMenu(fileName = "InputReader", menuName = "Game/Input Reader")]
    public class InputReader : DescriptionBaseSO, GameInput.IGameplayActions, GameInput.IPuzzleActions
    {
        [Space]
        [SerializeField] private GameStateSO _gameStateManager;


        private GameInput _gameInput;

        /// <summary>
        /// Each event starts with an empty delegate, so Invoke needs no null check even when
        /// nothing has subscribed.
        /// </summary>
        public event UnityAction JumpEvent = delegate { };
        public event UnityAction JumpCanceledEvent = delegate { };
        public event UnityAction UseEvent = delegate { };
        public event UnityAction<Vector2> MoveEvent = delegate { };
        public event UnityAction<Vector2> LookEvent = delegate { };
        public event UnityAction SprintEvent = delegate { };
        public event UnityAction SprintCanceledEvent = delegate { };

        public event UnityAction<Vector2> PuzzleMoveEvent = delegate { };
        public event UnityAction PuzzleExitEvent = delegate { };
        public event UnityAction PuzzleConfirmEvent = delegate { };

        /// <summary>
        /// True when the callback's control belongs to a device whose name is exactly Mouse.
        /// </summary>
        bool IsDeviceMouse(InputAction.CallbackContext context)
        {
            return context.control.device.name == "Mouse";
        }
        /// <summary>
        /// Reads the mouse button directly, regardless of which action map is enabled or the game
        /// state.
        /// </summary>
        public bool LeftMouseDown()
        {
            return Mouse.current.leftButton.isPressed;
        }
        
        public GameState CurrentState => _gameStateManager.CurrentGameState;

        private void OnEnable()
        {
            // GameInput is created and the callbacks registered only once; later OnEnable calls
            // reuse it, so callbacks are not registered twice.
            if (_gameInput == null)
            {
                _gameInput = new GameInput();

                _gameInput.Gameplay.SetCallbacks(this);
                _gameInput.Puzzle.SetCallbacks(this);
            }

            EnableGameplayInput();
        }

        private void OnDisable()
        {
            DisableAllInput();
        }

        public void OnMove(InputAction.CallbackContext context)
        {
            // In Gameplay every phase is forwarded, so move listeners also get the values from
            // Started and Canceled; in Puzzle only Performed is forwarded, giving one step per
            // press; in Pause and Cutscene nothing is sent.
            switch(CurrentState)
            {
                case GameState.Gameplay:
                    MoveEvent.Invoke(context.ReadValue<Vector2>());
                    break;
                case GameState.Puzzle:
                    if (context.phase == InputActionPhase.Performed)
                    {
                        PuzzleMoveEvent.Invoke(context.ReadValue<Vector2>());
                    }
                    break;
            }
        }

        public void OnJump(InputAction.CallbackContext context)
        {
            // Ignored outside Gameplay; Performed and Canceled map to separate press and release
            // events so listeners can react to release, and Started is dropped.
            if (CurrentState != GameState.Gameplay) return;

            switch (context.phase)
            {
                case InputActionPhase.Performed:
                    JumpEvent.Invoke();
                    break;
                case InputActionPhase.Canceled:
                    JumpCanceledEvent.Invoke();
                    break;
            }
        }

        public void OnLook(InputAction.CallbackContext context)
        {
            if (CurrentState != GameState.Gameplay) return;

            LookEvent.Invoke(context.ReadValue<Vector2>());
        }

        public void OnSprint(InputAction.CallbackContext context)
        {
            if (CurrentState != GameState.Gameplay) return;

            switch (context.phase)
            {
                case InputActionPhase.Performed:
                    SprintEvent.Invoke();
                    break;
                case InputActionPhase.Canceled:
                    SprintCanceledEvent.Invoke();
                    break;
            }
        }

        public void OnUse(InputAction.CallbackContext context)
        {
            // Phase is checked first so only the Performed callback triggers Use, once per press.
            if (context.phase != InputActionPhase.Performed) return;
            if (CurrentState != GameState.Gameplay) return;

            UseEvent.Invoke();
        }

        #region Puzzle Interactions

        public void OnExit(InputAction.CallbackContext context)
        {
            if (context.phase != InputActionPhase.Performed) return;
            if (CurrentState != GameState.Puzzle) return;

            PuzzleExitEvent.Invoke();
        }

        public void OnConfirm(InputAction.CallbackContext context)
        {
            if (context.phase != InputActionPhase.Performed) return;
            if (CurrentState != GameState.Puzzle) return;

            PuzzleConfirmEvent.Invoke();
        }

        #endregion

        #region Input management

        /// <summary>
        /// Leaves only the Gameplay map active; OnEnable calls this, so gameplay input is the
        /// default.
        /// </summary>
        public void EnableGameplayInput()
        {
            _gameInput.Puzzle.Disable();
            _gameInput.Gameplay.Enable();
        }

        public void EnablePuzzleInput()
        {
            _gameInput.Gameplay.Disable();
            _gameInput.Puzzle.Enable();
        }

        /// <summary>
        /// Menu input means neither map is active, the same effect as DisableAllInput.
        /// </summary>
        public void EnableMenuInput()
        {
            _gameInput.Gameplay.Disable();
            _gameInput.Puzzle.Disable();
        }

        public void DisableAllInput()
        {
            _gameInput.Gameplay.Disable();
            _gameInput.Puzzle.Disable();
        }

        #endregion
    }
}

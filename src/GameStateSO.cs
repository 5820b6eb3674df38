/*
 * Game state asset tracking the current and previous GameState, starting in Gameplay when enabled;
 * updates record the old state and a reset swaps the two.
 */
using UnityEngine;

namespace ixtador.brasatra
{
    [CreateAssetMenu(fileName = "GameState", menuName = "Game/GameState")]
    public class GameStateSO : DescriptionBaseSO
    {
        [Header("Game states")]

        [SerializeField] [Unity.Collections.ReadOnly] private GameState _currentGameState;

        [SerializeField] [Unity.Collections.ReadOnly] private GameState _previousGameState;

        public GameState CurrentGameState => _currentGameState;


        private void OnEnable()
        {
            _currentGameState = GameState.Gameplay;
        }

        public void UpdateGameState(GameState newGameState)
        {
            // Ignoring a repeat keeps the previous state from being overwritten with the current
            // one.
            if (newGameState == CurrentGameState)
                return;

            _previousGameState = _currentGameState;
            _currentGameState = newGameState;
        }

        public void ResetToPreviousGameState()
        {
            if (_previousGameState == _currentGameState)
                return;

            // A swap, not a restore: calling it twice returns to where it started.
            GameState temp = _previousGameState;

            _previousGameState = _currentGameState;
            _currentGameState = temp;
        }
    }
}

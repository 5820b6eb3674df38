/*
 * Base for puzzles: Use focuses the puzzle camera, switches to puzzle input and state, and listens
 * for the exit input; ExitPuzzle undoes each of these steps and stops listening.
 */
using UnityEngine;

namespace ixtador.brasatra
{
    public abstract class Puzzle : MonoBehaviour, IUsable
    {
        [SerializeField] private Cinemachine.CinemachineVirtualCamera vcam;
        [SerializeField] protected InputReader inputReader;
        [SerializeField] private GameStateSO _gameStateManager;

        public virtual void Use()
        {
            vcam.Priority = 10;
            inputReader.EnablePuzzleInput();

            _gameStateManager.UpdateGameState(GameState.Puzzle);
            
            inputReader.PuzzleExitEvent += ExitPuzzle;
        }

        protected virtual void ExitPuzzle()
        {
            vcam.Priority = 0;
            inputReader.EnableGameplayInput();
            _gameStateManager.ResetToPreviousGameState();

            inputReader.PuzzleExitEvent -= ExitPuzzle;
        }

        /// <summary>
        /// Shares the exit path, so subclass overrides of ExitPuzzle also run on success.
        /// </summary>
        protected void Success()
        {
            ExitPuzzle();
        }
    }
}

/*
 * Game modes; input handling and puzzles switch behaviour on these values.
 */
namespace ixtador.brasatra
{
    public enum GameState
    {
        Gameplay = 0,
        Puzzle = 1,
        Pause = 2,
        Cutscene = 3,
    }
}

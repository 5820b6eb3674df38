/*
 * Runs a nine-button toggle puzzle laid out as a 3x3 grid, stored row by row in buttonsRenderer.
 * Use subscribes to move and confirm input and to the code's success event, then puts the cursor
 * on the centre cell. ExitPuzzle removes those same subscriptions. Moves change which button is
 * highlighted. Confirm flips the selected digit between 0 and 1 and passes it to the code object,
 * which raises the success event.
 */
using UnityEngine;

namespace ixtador.brasatra
{
    public class GridPuzzle : Puzzle
    {
        [SerializeField]
        Renderer[] buttonsRenderer;
        [SerializeField]
        CodeSO code;
        [SerializeField]
        Material inactiveMaterial;
        [SerializeField]
        Material hightlightInactiveMaterial;
        [SerializeField]
        Material activeMaterial;
        [SerializeField]
        Material hightlightActiveMaterial;
        /// <summary>
        /// One 0/1 value per button, using the same indexes as buttonsRenderer.
        /// </summary>
        int[] digits;
        int selectedIndex = 0;

        // Start is called before the first frame update
        public void Start()
        {
            code.Init();
            digits = new int[buttonsRenderer.Length];
            for (int i = 0; i < buttonsRenderer.Length; i++)
            {
                buttonsRenderer[i].material = inactiveMaterial;
                digits[i] = 0;
                code.updateCode(digits[selectedIndex], selectedIndex);
            }
        }

        public override void Use()
        {
            base.Use();
            // These subscriptions must be undone in ExitPuzzle. Otherwise a second Use would
            // attach the handlers twice.
            inputReader.PuzzleMoveEvent += OnMove;
            inputReader.PuzzleConfirmEvent += OnConfirm;
            code.OnCombinationSuccess += Success;
            // Row 1, column 1 is index 4, the centre of the grid.
            moveToward(1, 1);
        }

        protected override void ExitPuzzle()
        {
            base.ExitPuzzle();
            inputReader.PuzzleMoveEvent -= OnMove;
            inputReader.PuzzleConfirmEvent -= OnConfirm;
            code.OnCombinationSuccess -= Success;
        }

        void OnConfirm()
        {
            // The button stays selected after the toggle, so it gets the highlighted version of
            // its new state's material.
            digits[selectedIndex] = digits[selectedIndex] == 1 ? 0 : 1;
            code.updateCode(digits[selectedIndex], selectedIndex);

            buttonsRenderer[selectedIndex].material = digits[selectedIndex] == 1 ? hightlightActiveMaterial : hightlightInactiveMaterial;
        }

        void OnMove(Vector2 input)
        {
            if (input.x > 0.5)
            {
                // The column wraps within its row. Pressing right from column 2 gives (2 + 1) % 3
                // = 0.
                moveToward(selectedIndex / 3, (selectedIndex + 1) % 3);
            }
            else if (input.x < -0.5)
            {
                // Adding 2 instead of subtracting 1 keeps the value non-negative. Pressing left
                // from column 0 gives column 2.
                moveToward(selectedIndex / 3, (selectedIndex + 2) % 3);
            }
            else if (input.y > 0.5)
            {
                // Row -1 is allowed here. moveToward wraps it to the bottom row.
                moveToward((selectedIndex / 3) - 1, selectedIndex % 3);
            }
            else if (input.y < -0.5)
            {
                moveToward((selectedIndex / 3) + 1, selectedIndex % 3);
            }
        }

        /// <summary>
        /// First restores the old cell's unhighlighted material, then selects and highlights the
        /// new cell.
        /// </summary>
        void moveToward(int row, int column)
        {
            buttonsRenderer[selectedIndex].material = digits[selectedIndex] == 1 ? activeMaterial : inactiveMaterial;
            // The +9 and % 9 wrap rows past the edges. Pressing up from index 1 gives -3 + 1 + 9 =
            // 7, in the bottom row. Pressing down from index 7 gives 10 + 9 = 19, and 19 % 9 = 1.
            // This assumes exactly nine buttons.
            selectedIndex = ((row * 3 + column) + 9) % 9;
            buttonsRenderer[selectedIndex].material = digits[selectedIndex] == 1 ? hightlightActiveMaterial : hightlightInactiveMaterial;
        }
    }
}

/*
 * Digit-wheel puzzle: TextMeshPro digits are parsed into the CodeSO at start, and while the puzzle
 * is in use, horizontal input moves a highlighted cursor and vertical input rolls the selected
 * digit, pushing each change into the code asset.
 */
using TMPro;
using UnityEngine;

namespace ixtador.brasatra
{
    public class Digitcode : Puzzle
    {
        [SerializeField] private Color hightlightColor = Color.cyan;
        [SerializeField] private TextMeshPro[] digitsText;
        [SerializeField] private CodeSO code;

        private Color initialColor;

        private int[] digits;

        private int selectedIndex;

        public void Start()
        {
            // The code entry must be reset before the initial digits are written into it; each
            // digit text must parse as an integer or Start throws.
            code.Init();
            digits = new int[digitsText.Length];
            for (int i = 0; i < digitsText.Length; i++)
            {
                digits[i] = int.Parse(digitsText[i].text);
                code.updateCode(digits[i], i);
            }

            initialColor = digitsText[0].color;
        }

        public override void Use()
        {
            // Use and ExitPuzzle add and remove the same handlers, so they must alternate to avoid
            // duplicate subscriptions.
            base.Use();

            digitsText[selectedIndex].color = hightlightColor;
            inputReader.PuzzleMoveEvent += OnMove;
            code.OnCombinationSuccess += Success;
        }

        protected override void ExitPuzzle()
        {
            base.ExitPuzzle();
            digitsText[selectedIndex].color = Color.white;
            inputReader.PuzzleMoveEvent -= OnMove;
            code.OnCombinationSuccess -= Success;
        }

        private void OnMove(Vector2 input)
        {
            if (input.x > 0.5)
            {
                digitsText[selectedIndex].color = Color.white;
                selectedIndex = (selectedIndex + 1) % digits.Length;
                digitsText[selectedIndex].color = hightlightColor;
                return;
            }

            if (input.x < -0.5)
            {
                digitsText[selectedIndex].color = Color.white;
                // Adding the length before the modulo wraps left from the first digit: with four
                // digits, index 0 becomes 3.
                selectedIndex = (selectedIndex - 1 + digits.Length) % digits.Length;
                digitsText[selectedIndex].color = hightlightColor;
                return;
            }

            if (input.y > 0.5)
            {
                digits[selectedIndex] = (digits[selectedIndex] + 1) % 10;
                digitsText[selectedIndex].text = digits[selectedIndex].ToString();
                code.updateCode(digits[selectedIndex], selectedIndex);
                return;
            }

            if (input.y < -0.5)
            {
                // Likewise, rolling down from 0 gives (0 - 1 + 10) % 10 = 9.
                digits[selectedIndex] = (digits[selectedIndex] - 1 + 10) % 10;
                digitsText[selectedIndex].text = digits[selectedIndex].ToString();
                code.updateCode(digits[selectedIndex], selectedIndex);
            }
        }
    }
}

/*
 * Drives the digit pad, the grid panel and the note sequence through the scripted player. The
 * tests check which camera is live, which digit or cell is selected, how selection and values
 * wrap, and what solving each puzzle sets off.
 */
using UnityEngine;
using Xunit;
using static ixtador.brasatra.tests.Play;

namespace ixtador.brasatra.tests
{
    public class PuzzleTests
    {
        private static string LiveCamera() => ixtador.brasatra.example.Player.LiveCamera().name;

        [Fact]
        public void TheDigitCodeIsEnteredSolvedAndLeft()
        {
            // Using the pad makes DigitCam live and marks Digit0 as selected in cyan.
            Load("MainGame", "look DigitPad", "press e");
            Assert.Equal("DigitCam", LiveCamera());
            Assert.Equal(Color.cyan, Text3D("Digit0").color);
            // s turns Digit0 from 0 to 9, d selects Digit1 and w sets it to 1. That completes the
            // code, which returns to PlayerCam and lights the phone.
            Lines("press s", "press d", "press w");
            Assert.Equal("9", Text3D("Digit0").text);
            Assert.Equal("1", Text3D("Digit1").text);
            Assert.Equal("PlayerCam", LiveCamera());
            Assert.Equal("Lit", Looks("PhoneLight"));

            // After re-entering and leaving with escape, the digits keep their values, and the e
            // on Switch0 works again in gameplay.
            Lines("press e", "press w", "press escape");
            Assert.Equal("PlayerCam", LiveCamera());
            Assert.Equal("9", Text3D("Digit0").text);
            Assert.Equal(Color.white, Text3D("Digit1").color);
            Lines("look Switch0", "press e");
            Assert.Equal("1", Text3D("Switch0").text);
        }

        [Fact]
        public void DigitsAndGridCellsWrap()
        {
            // a from Digit0 wraps the selection to Digit3. Its value then goes 0, 9, 0, 1.
            Load("MainGame", "look DigitPad", "press e", "press a");
            Assert.Equal(Color.cyan, Text3D("Digit3").color);
            Lines("press s", "press w", "press w");
            Assert.Equal("1", Text3D("Digit3").text);

            // On the grid, selection starts at Cell4. Two d presses go 4, 5, then wrap to 3, and
            // two w presses go 3, 0, then wrap to 6.
            Lines("press escape", "look GridPanel", "press e", "press d", "press d");
            Assert.Equal("CellOffSelected", Looks("Cell3"));
            Lines("press w", "press w");
            Assert.Equal("CellOffSelected", Looks("Cell6"));
            Assert.Equal("CellOff", Looks("Cell3"));
        }

        [Fact]
        public void TheGridIsEnteredToggledAndSolved()
        {
            Load("MainGame", "look GridPanel", "press e");
            Assert.Equal("GridCam", LiveCamera());
            Assert.Equal("CellOffSelected", Looks("Cell4"));
            // Space toggles the selected cell. Two presses leave Cell4 off; a third turns it on,
            // and moving away shows CellOn.
            Lines("press space", "press space");
            Assert.Equal("CellOffSelected", Looks("Cell4"));
            Lines("press space", "press rightArrow");
            Assert.Equal("CellOn", Looks("Cell4"));
            Assert.Equal("Off", Looks("GridLight"));
            // The light stays Off until enter submits; then it turns Green and the player camera
            // returns.
            Lines("press enter");
            Assert.Equal("Green", Looks("GridLight"));
            Assert.Equal("PlayerCam", LiveCamera());
        }

        [Fact]
        public void TheNewestNotesSolveTheSequence()
        {
            // Button, button, lever leaves the lava still. One more button makes the newest three
            // notes button, lever, button, and the lava moves.
            Load("MainGame", "look NoteButton", "press e", "press e", "look NoteLever", "press e");
            Lines("wait 1");
            Assert.Equal(40, At("Lava").z);
            Lines("look NoteButton", "press e", "wait 1");
            Assert.True(At("Lava").z < 40);
        }
    }
}

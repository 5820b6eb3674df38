/*
 * Exercises the title screen's Start, Credits and Quit buttons and how it shows the stored victory
 * time. The tests check that Start and Quit zero that time and that loading the title unlocks the
 * cursor.
 */
using ixtador.brasatra.example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static ixtador.brasatra.tests.Play;

namespace ixtador.brasatra.tests
{
    public class TitleTests
    {
        /// <summary>
        /// The time is set after a first load and the scene is then loaded again, so the title
        /// reads it while loading. The zero wait lets that load complete.
        /// </summary>
        private static void LoadTitleWith(float storedTime)
        {
            Load("TitleScreen");
            Scenes.VictoryTime.Value = storedTime;
            SceneManager.LoadScene("TitleScreen");
            Lines("wait 0");
        }

        [Fact]
        public void StartClearsTheStoredTimeAndLoadsTheGame()
        {
            // Start zeroes the stored time before MainGame becomes active.
            Load("TitleScreen");
            Scenes.VictoryTime.Value = 42;
            Lines("click StartButton");
            Assert.Equal(0, Scenes.VictoryTime.Value);
            Assert.Equal("MainGame", Host.ActiveScene);
        }

        [Fact]
        public void CreditsToggleAndBringBackAStoredTime()
        {
            // Credits hides the victory popover while shown and brings it back on the second
            // click, along with the stored time.
            LoadTitleWith(75);
            Assert.True(Shown("VictoryPopover"));
            Lines("click CreditsButton");
            Assert.True(Shown("CreditsPopover"));
            Assert.False(Shown("VictoryPopover"));
            Lines("click CreditsButton");
            Assert.False(Shown("CreditsPopover"));
            Assert.True(Shown("VictoryPopover"));
            Assert.Equal("01min 15s", Text("Victory_Timer"));
        }

        [Fact]
        public void LoadingUnlocksTheCursorAndShowsTheStoredTime()
        {
            Load("TitleScreen");
            Assert.False(Shown("VictoryPopover"));
            Cursor.lockState = CursorLockMode.Locked;
            // 125.7 s shows as 02min 05s, so the fraction is dropped rather than rounded up.
            LoadTitleWith(125.7f);
            Assert.Equal(CursorLockMode.None, Cursor.lockState);
            Assert.True(Shown("VictoryPopover"));
            Assert.Equal("02min 05s", Text("Victory_Timer"));

            // Minutes are not capped at 59.
            LoadTitleWith(3725);
            // 3725 s is 62 minutes and 5 seconds.
            Assert.Equal("62min 05s", Text("Victory_Timer"));
        }

        [Fact]
        public void QuitClearsTheStoredTimeAndEndsThePlayer()
        {
            Load("TitleScreen");
            Scenes.VictoryTime.Value = 10;
            // Quit zeroes the stored time and stops the player.
            Lines("click QuitButton");
            Assert.Equal(0, Scenes.VictoryTime.Value);
            Assert.False(Host.Running);
        }
    }
}

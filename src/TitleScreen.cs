/*
 * Runs the title menu: it wires the Start, Credits and Quit buttons from the UI document, unlocks
 * the cursor, and shows a victory popover with the finishing time when victoryTime is above zero.
 * Starting or quitting resets victoryTime to zero, so the popover does not reappear from an old
 * value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;

namespace ixtador.brasatra
{
    public class TitleScreen : MonoBehaviour
    {
        [SerializeField] private UIDocument titleMenuDocument;
        [SerializeField] private FloatVariable victoryTime;
        private VisualElement _menu;
        private VisualElement _victoryPopover;
        private VisualElement _creditsPopover;

        private void Awake()
        {
            _menu = titleMenuDocument.rootVisualElement.Q<VisualElement>("MenuSidebar");
            _menu.Q<Button>("StartButton").clicked += StartGame;
            _menu.Q<Button>("CreditsButton").clicked += ToogleCredits;
            _menu.Q<Button>("QuitButton").clicked += QuitGame;

            _victoryPopover = titleMenuDocument.rootVisualElement.Q<VisualElement>("VictoryPopover");
            _creditsPopover = titleMenuDocument.rootVisualElement.Q<VisualElement>("CreditsPopover");
        }

        private void ToogleCredits()
        {
            // Credits and victory popovers are kept apart: opening credits hides victory, and
            // closing credits re-runs CheckVictory to bring it back.
            if (_creditsPopover.IsVisible())
            {
                _creditsPopover.Hide();
                CheckVictory();
            }
            else
            {
                _victoryPopover.Hide();
                _creditsPopover.Show();
            }
        }

        void StartGame()
        {
            victoryTime.SetValue(0f);
            SceneManager.LoadScene("MainGame");
        }

        private void Start()
        {
            // UnLock Mouse
            Cursor.lockState = CursorLockMode.None;

            CheckVictory();
        }

        private void CheckVictory()
        {
            if (victoryTime.Value > 0f)
            {
                _victoryPopover.Show();
                _victoryPopover.Q<Label>("Victory_Timer").text = SecondsToTimeString(victoryTime.Value);
            }
        }

        private string SecondsToTimeString(float seconds)
        {
            // Example: 125.7 seconds gives 2 minutes and 5 seconds, shown as 02min 05s; fractions
            // of a second are dropped.
            int minutes = Mathf.FloorToInt(seconds / 60F);
            int remainingSeconds = Mathf.FloorToInt(seconds % 60F);
            return $"{minutes:00}min {remainingSeconds:00}s";
        }

        void QuitGame()
        {
            victoryTime.SetValue(0f);
            Application.Quit();
        }
    }
}

/*
 * Tracks how long a run lasts and which of two badges the player has picked up. Start records the
 * start time and looks up the two badge elements in the UI document by name. The Take methods set
 * a shared flag and show the matching element. Victory stores the elapsed time and loads the title
 * screen. Start must run before either Take method, because the badge elements are only found
 * there.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using Cinemachine;
using DG.Tweening;
using UnityEngine.UIElements;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;

namespace ixtador.brasatra
{
    public class GameManager : MonoBehaviour
    {
        [SerializeField]
        private FloatVariable victoryTime;
        [SerializeField]
        private UIDocument uiDocument;
        [SerializeField]
        private BoolVariable _hasBobBadge;
        [SerializeField]
        private BoolVariable _hasJohnBadge;
        private float _startTime;
        private VisualElement _bobBadgeVisual;
        private VisualElement _johnBadgeVisual;
        void Start()
        {
            _startTime = Time.time;
            _bobBadgeVisual  = uiDocument.rootVisualElement.Q<VisualElement>("Badge_bob");
            _johnBadgeVisual = uiDocument.rootVisualElement.Q<VisualElement>("Badge_john");
        }

        public void TakeBobBadge()
        {
            _hasBobBadge.SetValue(true);
            _bobBadgeVisual.Show();
        }

        public void TakeJohnBadge()
        {
            _hasJohnBadge.SetValue(true);
            _johnBadgeVisual.Show();
        }   

        public void Victory()
        {
            // Elapsed seconds since Start ran. For example, 12.5 minus 2.0 stores 10.5.
            victoryTime.Value = Time.time - _startTime;
            SceneManager.LoadScene("TitleScreen");
        }
    }
}

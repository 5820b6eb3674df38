/*
 * Shows dialog text from two audio message channels in a UI Toolkit panel: a message from either
 * channel replaces the current one, and the panel hides after the clip's length.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UIElements;

namespace ixtador.brasatra
{
    public class DialogManager : MonoBehaviour
    {
        [SerializeField] private UIDocument uiDocument;
        [SerializeField] private AudioMessageEventChanelSO phoneMessageEventChanel;
        [SerializeField] private AudioMessageEventChanelSO helpMessageEventChanel;
        private VisualElement _dialog;
        private Label _dialogLabel;
        private Coroutine _dialogCoroutine;

        private void OnEnable()
        {
            phoneMessageEventChanel.OnEventRaised += WriteMessage;
            helpMessageEventChanel.OnEventRaised += WriteMessage;
        }

        private void OnDisable()
        {
            phoneMessageEventChanel.OnEventRaised -= WriteMessage;
            helpMessageEventChanel.OnEventRaised -= WriteMessage;
        }

        private void Start()
        {
            // Elements are looked up in Start, so a message raised before Start finds no label.
            _dialog = uiDocument.rootVisualElement.Q<VisualElement>("Dialog");
            _dialogLabel = uiDocument.rootVisualElement.Q<Label>("Dialog_message");
        }

        public void WriteMessage(AudioMessage message)
        {
            // Stopping the running coroutine keeps an older message's timer from hiding a newer
            // one early.
            if (_dialogCoroutine != null)
                StopCoroutine(_dialogCoroutine);

            _dialogCoroutine = StartCoroutine(ShowNewMessage(message));
        }

        private IEnumerator ShowNewMessage(AudioMessage message)
        {
            _dialogLabel.text = message.textMessage;

            _dialog.Show();
            // Without a clip the text stays three seconds; a 4.5-second clip keeps it 4.5 seconds.
            yield return new WaitForSeconds(message.audioMessage != null ? message.audioMessage.length : 3);
            _dialog.Hide();
        }
    }
}

/*
 * Bridges a CodeSO's C# success callback to an Inspector UnityEvent, subscribing while the
 * component is enabled and unsubscribing on disable so a disabled listener stops responding.
 */
using UnityEngine;
using UnityEngine.Events;

namespace ixtador.brasatra
{
    public class CodeEventListener : MonoBehaviour
    {
        [SerializeField] private CodeSO _code;
        public UnityEvent OnCombinationSuccess;

        private void OnEnable()
        {
            // A missing code asset leaves the listener inert rather than throwing.
            if (_code != null)
                _code.OnCombinationSuccess += Respond;
        }

        private void OnDisable()
        {
            if (_code != null)
                _code.OnCombinationSuccess -= Respond;
        }

        private void Respond()
        {
            if (OnCombinationSuccess != null)
            {
                OnCombinationSuccess.Invoke();
            }
        }
    }
}

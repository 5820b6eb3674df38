/*
 * Connects an event channel asset to a UnityEvent set up in the Inspector. While this component is
 * enabled, each raise of the channel calls OnEventRaised.
 */
using UnityEngine;
using UnityEngine.Events;

namespace ixtador.brasatra
{
    public class VoidEventListener : MonoBehaviour
    {
        [SerializeField]
        private VoidEventChannelSO _channel;

        public UnityEvent OnEventRaised;

        private void OnEnable()
        {
            if (_channel != null)
                _channel.OnEventRaised += Respond;
        }

        /// <summary>
        /// Unsubscribing here stops a disabled or destroyed listener from still being called by the
        /// channel.
        /// </summary>
        private void OnDisable()
        {
            if (_channel != null)
                _channel.OnEventRaised -= Respond;
        }

        private void Respond()
        {
            if (OnEventRaised != null)
                OnEventRaised.Invoke();
        }
    }
}

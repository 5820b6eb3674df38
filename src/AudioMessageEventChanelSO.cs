/*
 * ScriptableObject event channel: code holding the asset subscribes to OnEventRaised, and
 * RaiseEvent forwards an AudioMessage to every subscriber.
 */
using UnityEngine;
using UnityEngine.Events;

namespace ixtador.brasatra
{
    [CreateAssetMenu(fileName = nameof(AudioMessageEventChanelSO), menuName = "Events/" + nameof(AudioMessageEventChanelSO))]
    public class AudioMessageEventChanelSO : ScriptableObject
    {
        public UnityAction<AudioMessage> OnEventRaised;
        public void RaiseEvent(AudioMessage audioMessage)
        {
            // With no subscribers the delegate is null, so raising is skipped.
            if (OnEventRaised != null)
            {
                OnEventRaised.Invoke(audioMessage);
            }
        }
    }
}

/*
 * Stores received audio messages in arrival order; each Use takes the oldest, raises it on the
 * message channel and plays its clip once on the audio source, replacing whatever was playing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace ixtador.brasatra
{
    public class Phone : MonoBehaviour, IUsable
    {
        public UnityEvent OnMessageReceive;
        public UnityEvent OnNoMoreMessage;

        [SerializeField] private AudioMessageEventChanelSO phoneMessageEventChanel;
        [SerializeField] private AudioSource audioSource;
        [SerializeField] private Queue<AudioMessage> _messages = new();
        private int _currentIndex;

        public void Use()
        {
            if(_messages.Count > 0)
            {
                AudioMessage message = _messages.Dequeue();
                phoneMessageEventChanel.RaiseEvent(message);

                audioSource.Stop();
                audioSource.loop = false;
                audioSource.clip = message.audioMessage;
                audioSource.Play();
            }

            // Checked after the dequeue, so using the last message, or using an empty phone, fires
            // OnNoMoreMessage.
            if(_messages.Count == 0)
            {
                OnNoMoreMessage?.Invoke();
            }
        }

        public void ReceiveMessage(AudioMessage audioMessage)
        {
            _messages.Enqueue(audioMessage);

            // Fires for every message received, even while others are still queued.
            OnMessageReceive?.Invoke(); 
        }
    }
}

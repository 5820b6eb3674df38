using UnityEngine;

namespace ixtador.brasatra
{
    /// <summary>
    /// Each use raises the next event in the array and wraps back to the first.
    /// </summary>
    public class MultiEventButton : MonoBehaviour, IUsable
    {
        [SerializeField] private VoidEventChannelSO[] eventsToRaise;
        private int _curentEventIndex;

        public void Use()
        {
            // Raise the currently referenced event
            eventsToRaise[_curentEventIndex].RaiseEvent();

            // Update the currently referenced event to loop through all events in sequence
            _curentEventIndex = (_curentEventIndex + 1) % eventsToRaise.Length;
        }
    }
}

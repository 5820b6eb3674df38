/*
 * An event asset that code can subscribe to. Raising it calls every current handler, and does
 * nothing when there are none.
 */
using UnityEngine;
using UnityEngine.Events;

namespace ixtador.brasatra
{
    [CreateAssetMenu(menuName = "Events/Void Event Channel")]
    public class VoidEventChannelSO : DescriptionBaseSO
    {
        public UnityAction OnEventRaised;
        public void RaiseEvent()
        {
            if (OnEventRaised != null)
                OnEventRaised.Invoke();
        }
    }
}

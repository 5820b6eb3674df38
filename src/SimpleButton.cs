/*
 * Raises its one assigned void event channel each time it is used.
 */
using UnityEngine;

namespace ixtador.brasatra
{
    public class SimpleButton : MonoBehaviour, IUsable
    {
        [SerializeField] VoidEventChannelSO eventToRaise;

        public void Use()
        {
            eventToRaise.RaiseEvent();
        }
    }
}

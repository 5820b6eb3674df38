/*
 * Usable object that plays a missing-item dialog message when the bool flag is false, and
 * otherwise raises its success event channel.
 */
using UnityEngine;

namespace ixtador.brasatra
{
    public class UseObject : MonoBehaviour, IUsable
    {
        public BoolVariable hasObject;
        public AudioMessage missingObjectMessage;
        public AudioMessageEventChanelSO dialogEvent;
        public VoidEventChannelSO successEvent;
        public void Use()
        {
            if (!hasObject.Value)
            {
                dialogEvent.RaiseEvent(missingObjectMessage);
                return;
            }
            successEvent.RaiseEvent();
        }
    }
}

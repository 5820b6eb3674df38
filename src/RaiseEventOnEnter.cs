using UnityEngine;

namespace ixtador.brasatra
{
    public class RaiseEventOnEnter : MonoBehaviour
    {
        [SerializeField] private VoidEventChannelSO gameEvent;
        [SerializeField] private bool raiseJustOnce = true;
        [SerializeField] private string targetTag;

        private void OnTriggerEnter(Collider other)
        {
            // Raises only while enabled, when a channel is assigned and the collider carries the
            // tag (any collider when the tag is left blank).
            if (enabled && (string.IsNullOrEmpty(targetTag) || other.CompareTag(targetTag)))
            {
                if (gameEvent != null)
                {
                    gameEvent.RaiseEvent();

                    if (raiseJustOnce)
                    {
                        enabled = false;
                    }
                }
            }
        }
    }
}

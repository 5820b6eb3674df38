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
            // Raises only when a channel is assigned and the collider carries the tag.
            if (targetTag == null || other.CompareTag(targetTag))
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

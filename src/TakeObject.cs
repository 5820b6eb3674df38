/*
 * Raises its event, then removes its own GameObject from the scene.
 */
using UnityEngine;

namespace ixtador.brasatra
{
    public class TakeObject : MonoBehaviour, IUsable
    {
        [SerializeField] private VoidEventChannelSO eventToRaise;

        public void Use()
        {
            eventToRaise.RaiseEvent();
            Destroy(gameObject);
        }
    }
}

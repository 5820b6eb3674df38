/*
 * Unity component that, when used through IUsable, invokes its Inspector-configured UnityEvent, if
 * one is set.
 */
using UnityEngine;
using UnityEngine.Events;

namespace ixtador.brasatra
{
    public class Acion : MonoBehaviour, IUsable
    {
        [SerializeField] private UnityEvent OnEventRaised;

        public void Use()
        {
            OnEventRaised?.Invoke();
        }
    }
}

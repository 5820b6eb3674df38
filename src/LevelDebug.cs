/*
 * Holds inspector-assigned arrays of components, audio sources, CodeSO assets and void event
 * channels.
 */
using UnityEngine;

namespace ixtador.brasatra
{
    public class LevelDebug : MonoBehaviour
    {
        [SerializeField] MonoBehaviour[] componentsToDisable;
        [SerializeField] AudioSource[] audioToDisable;
        [SerializeField] CodeSO[] codesToByPass;
        [SerializeField] VoidEventChannelSO[] eventsToRaise;
    }
}

/*
 * Adds a multiline description text to the GUID-carrying asset base class.
 */
using UnityEngine;

namespace ixtador.brasatra
{
    public class DescriptionBaseSO : SerializableScriptableObject
    {
        [TextArea] public string description;
    }
}

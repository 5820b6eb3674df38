/*
 * Exposes a serialized, Inspector-hidden GUID string as a read-only property.
 */
using UnityEngine;

namespace ixtador.brasatra
{
    public class SerializableScriptableObject : ScriptableObject
    {
        [SerializeField][HideInInspector] private string _guid;

        public string Guid => _guid;
    }
}

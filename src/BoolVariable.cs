/*
 * ScriptableObject holding a runtime bool that resets from a serialized initial value whenever the
 * asset is deserialized, so play-time changes to Value are not saved back into the asset.
 */
using UnityEngine;

namespace ixtador.brasatra
{
    [CreateAssetMenu(fileName = "Float", menuName = "Data/" + nameof(BoolVariable))]
    public class BoolVariable : ScriptableObject, ISerializationCallbackReceiver
    {
        [SerializeField]
        private bool InitialValue;
        [System.NonSerialized]
        public bool Value;
        public void OnAfterDeserialize()
        {
            this.Value = InitialValue;
        }
        public void OnBeforeSerialize()
        {
        }
        public void SetValue(bool value)
        {
            Value = value;
        }
        public void SetValue(BoolVariable value)
        {
            Value = value.Value;
        }
        void OnEnable()
        {
            // Keeps the asset loaded while unused, so an unload and reload cannot reset Value
            // mid-session.
            hideFlags = HideFlags.DontUnloadUnusedAsset;
        }
    }
}

/*
 * ScriptableObject holding a runtime float that resets to its serialized initial value on
 * deserialization, with setters and adders that take either raw numbers or another FloatVariable's
 * current value.
 */
using UnityEngine;

namespace ixtador.brasatra
{
    [CreateAssetMenu(fileName = "Float", menuName = "Data/" + nameof(FloatVariable))]
    public class FloatVariable : ScriptableObject, ISerializationCallbackReceiver
    {
        [SerializeField]
        private float InitialValue;
        [System.NonSerialized]
        public float Value;

        public void OnAfterDeserialize()
        {
            this.Value = InitialValue;
        }
        public void OnBeforeSerialize()
        {
        }
        public void SetValue(float value)
        {
            Value = value;
        }
        public void SetValue(FloatVariable value)
        {
            Value = value.Value;
        }
        public void Add(float amount)
        {
            Value += amount;
        }
        public void Add(FloatVariable amount)
        {
            Value += amount.Value;
        }
        void OnEnable()
        {
            // Stops Unity unloading the unused asset, which would reset the runtime Value on
            // reload.
            hideFlags = HideFlags.DontUnloadUnusedAsset;
        }
    }
}

/*
 * A toggle that writes its value as 0 or 1 into one slot of a CodeSO and shows that digit on a
 * text label.
 */
using TMPro;
using UnityEngine;

namespace ixtador.brasatra
{
    public class Switch : MonoBehaviour, IUsable
    {
        [SerializeField] private CodeSO associateCodeSystem;
        [SerializeField] private int associateCodeIndex;
        [SerializeField] private bool value;
        [SerializeField] private TextMeshPro text;

        void Start()
        {
            UpdateText();
            // Pushes the inspector's starting value so the code matches the switch before any use.
            associateCodeSystem.updateCode(value ? 1 : 0, associateCodeIndex);
        }

        public void Use()
        {
            value = !value;
            associateCodeSystem.updateCode(value ? 1 : 0, associateCodeIndex);
            UpdateText();
        }

        private void UpdateText()
        {
            text.text = (value ? 1 : 0).ToString();
        }
    
    }
}

/*
 * Data asset, created from the Data menu, that pairs an audio clip with multiline text for dialog
 * display.
 */
using UnityEngine;

namespace ixtador.brasatra
{
    [CreateAssetMenu(fileName = nameof(AudioMessage), menuName = "Data/" + nameof(AudioMessage))]
    public class AudioMessage : ScriptableObject
    {
        public AudioClip audioMessage;
        [TextArea] public string textMessage;
    }
}

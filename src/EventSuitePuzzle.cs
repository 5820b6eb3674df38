/*
 * Melody puzzle: up and down channel events append +1 or -1 notes, and the code asset is refilled
 * from the most recent notes after each one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace ixtador.brasatra
{
    public class EventSuitePuzzle : MonoBehaviour
    {
        [SerializeField] private CodeSO code;
        [SerializeField] private VoidEventChannelSO up;
        [SerializeField] private VoidEventChannelSO down;

        void OnEnable()
        {
            code.Init();
            up.OnEventRaised += OnUp;
            down.OnEventRaised += OnDown;
        }

        void OnDisable()
        {
            up.OnEventRaised -= OnUp;
            down.OnEventRaised -= OnDown;
        }

        void OnDown() { VerifyNote(-1); }
        void OnUp() { VerifyNote(1); }


        private List<int> code_glissant = new List<int>();

        private void VerifyNote(int note)
        {
            code_glissant.Add(note);
            code.Init();
            // Takes as many notes as the code is long; with length 3 and only the notes 1, -1 so
            // far, the entry becomes [1, -1, 0].
            List<int> lastNotes = code_glissant.TakeLast(code.currentCombination.Length).ToList();
            for (int i = 0; i < lastNotes.Count; i++)
            {
                code.updateCode(lastNotes[i], i);
            }
        }
    }
}

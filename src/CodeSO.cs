/*
 * Puzzle code asset: callers reset the entry with Init, then set digits with updateCode, which
 * compares the whole entry to the serialized right combination and notifies subscribers on a
 * match.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace ixtador.brasatra
{
    [CreateAssetMenu(fileName = "Code", menuName = "Game/Code")]
    public class CodeSO : ScriptableObject
    {
        [SerializeField] private int[] rightCombination;
        public UnityAction OnCombinationSuccess;

        public int[] currentCombination;

        /// <summary>
        /// Must run before updateCode; it also zeroes any previous entry.
        /// </summary>
        public void Init()
        {
            currentCombination = new int[rightCombination.Length];
        }

        public bool updateCode(int value, int index)
        {
            currentCombination[index] = value;
            // Success fires on every update while the full entry matches, not only on the first
            // match.
            CheckCombination();
            // Reports only whether this one position is right; an index outside the combination
            // throws.
            return currentCombination[index] == rightCombination[index];
        }

        private void CheckCombination()
        {
            if (currentCombination.SequenceEqual(rightCombination))
            {
                Success();
            }
        }

        public void Success()
        {
            if (OnCombinationSuccess != null)
            {
                OnCombinationSuccess.Invoke();
            }
        }
    }
}

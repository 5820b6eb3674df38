/*
 * Moves lava horizontally toward a target once Play is called, slowing as it nears; TheEnd stops
 * that drift and tweens it onto the target, then up by one unit.
 */
using DG.Tweening;
using UnityEngine;

namespace ixtador.brasatra
{
    public class LavaMovementComponent : MonoBehaviour
    {
        public Transform targetTransform;
        public float maxSpeed;
        public bool play;
        

        private Vector3 initialPosition, targetPosition;
        private void Awake()
        {
            if (!targetTransform)
            {
                Debug.LogError("Lava has not target to move to!");
            }
            initialPosition = transform.position;
            // Uses the lava's starting height, so the drift stays horizontal.
            targetPosition = new Vector3(targetTransform.position.x, initialPosition.y, targetTransform.position.z);
        }

        public void Play()
        {
            play = true;
        }

        private void Update()
        {
            if (!play)
                return;

            Vector3 dir = (targetPosition - transform.position).normalized;
            // Speed is the remaining distance divided by 80, capped at maxSpeed: at 40 units it is
            // 0.5 per second, at 400 it is 5 unless maxSpeed is lower.
            float speed = Mathf.Min((targetPosition - transform.position).magnitude / 80, maxSpeed);
            transform.position += Time.deltaTime * speed * dir;
        }

        public void TheEnd(float duration)
        {
            // Clears play first so Update stops moving the transform while the tween runs.
            play = false;
            Sequence s = DOTween.Sequence();
            s.Append(transform.DOMove(targetPosition, duration).SetEase(Ease.Linear));
            s.Append(transform.DOMoveY(targetPosition.y + 1, 2).SetEase(Ease.OutQuad));
            s.Play();
        }
    }
}

/*
 * Each frame casts a ray along the main camera's forward direction, up to distance.Value, against
 * the interactable layers. It activates the Highlight the ray lands on and deactivates the
 * previous one when the target changes. When InputReader raises UseEvent, every enabled IUsable on
 * the highlighted object is used.
 */
using UnityEngine;

namespace ixtador.brasatra
{
    public class SelectionManager : MonoBehaviour
    {
        [SerializeField] private LayerMask interactableLayer;
        [SerializeField] private FloatVariable distance;
        [SerializeField] private InputReader inputReader;
        private Camera _camera;
        private Highlight _currentHighLight;

        private void Start()
        {
            _camera = Camera.main;
        }

        private void OnEnable()
        {
            inputReader.UseEvent += OnUse;
        }

        private void OnDisable()
        {
            inputReader.UseEvent -= OnUse;
        }

        private void Update()
        {
            Ray ray = new(_camera.transform.position, _camera.transform.forward);
            Highlight oldHighlight = _currentHighLight;

            if (Physics.Raycast(ray, out RaycastHit hit, distance.Value, interactableLayer))
            {
                Debug.DrawLine(_camera.transform.position, _camera.transform.position + _camera.transform.forward * distance.Value, Color.green);

                if(hit.transform.TryGetComponent<Highlight>(out Highlight highlight))
                {
                    // Activate runs only when the target changes, not every frame it stays hit.
                    if (highlight != oldHighlight)
                    {
                        highlight.Activate();
                    }
                }

                // When the hit object has no Highlight, highlight is null here, so nothing stays
                // selected.
                _currentHighLight = highlight;                
            }
            else
            {
                Debug.DrawLine(_camera.transform.position, _camera.transform.position + _camera.transform.forward * distance.Value, Color.red);
                _currentHighLight = null;
            }
                        
            // Unity's null check treats a destroyed Highlight as null, for example after a
            // TakeObject destroys itself, so Deactivate is skipped for it; a disabled Highlight is
            // not deactivated either.
            if(oldHighlight != null && oldHighlight.enabled && oldHighlight != _currentHighLight)
            {
                oldHighlight.Deactivate();
            }
        }

        public void OnUse()
        {
            if (_currentHighLight != null)
            {
                System.Array.ForEach(_currentHighLight.GetComponents<IUsable>(), usable =>
                {
                    if (usable.enabled)
                    {
                        usable.Use();
                    }
                });
            }
        }
    }
}

/*
 * Swaps a set of renderers to a highlight material and later puts their own materials back.
 * Activate saves each renderer's current material by position before swapping. Deactivate restores
 * by those same positions.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ixtador.brasatra
{
    public class Highlight : MonoBehaviour
    {
        [SerializeField]
        Material highlightMaterial;
        [SerializeField]
        List<Renderer> renderers;
        List<Material> baseMaterials = new List<Material>();
        // Start is called before the first frame update
        void Start()
        {

        }
        public void Activate()
        {
            // The list is cleared so that a repeated Activate does not add duplicate entries.
            baseMaterials.Clear();
            renderers.ForEach(r =>
            {
                baseMaterials.Add(r.material);
                r.material = highlightMaterial;
            });

        }

        public void Deactivate()
        {
            // Depends on Activate having filled baseMaterials from the same renderer list first.
            for (int i = 0; i < renderers.Count; i++)
            {
                renderers[i].material = baseMaterials[i];
            }
        }
    }
}

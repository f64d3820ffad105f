/*
 * Forces a renderer's sorting order and sorting layer from inspector fields, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RendererSortingLayer : MonoBehaviour
{

    public int SortLayer;
    public int SortingLayerID = SortingLayer.NameToID("Default");

    // Use this for initialization
    void Start()
    {
        var renderer = gameObject.GetComponent<Renderer>();
        if (renderer != null)
        {
            renderer.sortingOrder = SortLayer;
            renderer.sortingLayerID = SortingLayerID;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplying on every update keeps the renderer in step with inspector edits and overrides
        // other changes to these two values. Without a Renderer, nothing happens.
        var renderer = gameObject.GetComponent<Renderer>();
        if (renderer != null)
        {
            renderer.sortingOrder = SortLayer;
            renderer.sortingLayerID = SortingLayerID;
        }
    }
}

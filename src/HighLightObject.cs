/*
 * Draws an outline around a sprite by spawning eight child copies of it, each shifted by the
 * outline thickness in one of the eight compass directions and drawn with the outline material.
 * EnableOutline builds the copies and DisableOutline destroys them. The list of spawned copies is
 * the only state that records whether an outline is currently shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class HighLightObject : MonoBehaviour
{
    [SerializeField]
    private Material _outlineMaterial;
    [SerializeField]
    private float _outlineThickness = 0.05f;

    private List<GameObject> _outlineObjects = new List<GameObject>();
    private SpriteRenderer _spriteRenderer;

    private void Awake()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void EnableOutline()
    {
        // Repeated enable calls return here, so another set of eight copies is not stacked on the
        // first.
        if (_outlineObjects.Count > 0)
        {
            return;
        }
        Vector2[] offsets = {
                new Vector2(0, _outlineThickness),
                new Vector2(0, -_outlineThickness),
                new Vector2(-_outlineThickness, 0),
                new Vector2(_outlineThickness, 0),
                new Vector2(-_outlineThickness, _outlineThickness),
                new Vector2(_outlineThickness, _outlineThickness),
                new Vector2(-_outlineThickness, -_outlineThickness),
                new Vector2(_outlineThickness, -_outlineThickness)
            };

        foreach (var offset in offsets)
        {
            var outlineObject = new GameObject("Outline");
            outlineObject.transform.SetParent(this.transform);
            outlineObject.transform.localPosition = new Vector3(offset.x, offset.y, 0);
            outlineObject.transform.localRotation = Quaternion.identity;
            outlineObject.transform.localScale = Vector3.one;

            var spriteRenderer = outlineObject.AddComponent<SpriteRenderer>();
            spriteRenderer.sprite = _spriteRenderer.sprite;
            spriteRenderer.sortingLayerID = _spriteRenderer.sortingLayerID;
            // One order below the original so each copy shows only where it sticks out past the
            // sprite's edges; an original at order 5 puts its copies at 4.
            spriteRenderer.sortingOrder = _spriteRenderer.sortingOrder - 1;
            spriteRenderer.material = _outlineMaterial;

            _outlineObjects.Add(outlineObject);
        }
    }

    public void DisableOutline()
    {
        // Nothing to remove when no outline is shown.
        if (_outlineObjects.Count == 0)
        {
            return;
        }
        foreach (var outlineObject in _outlineObjects)
        {
            // Copies that were already destroyed compare equal to null in Unity and are skipped.
            if (outlineObject != null)
            {
                Destroy(outlineObject);
            }
        }
        // Emptying the list lets the next EnableOutline build a fresh outline.
        _outlineObjects.Clear();
    }
}

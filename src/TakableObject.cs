/*
 * Usable object whose highlight sets a takable flag; Take stores the Visuals that match the
 * GameObject's name in the inventory.
 */
using UnityEngine;

public class TakableObject : UsableObject, ITakable
{

    private bool _takable;
    public bool Takable => _takable;

    public override void HighLighting()
    {
        _takable = true;
    }

    public override void UnhighLighting()
    {
        _takable = false;
    }

    public void Take()
    {
        // When the inventory is full, the object stays in the scene and stays selected.
        if (Inventory.Add(VisualHandler.Instance.GetVisualsFromName(gameObject.name)))
        {
            UsableHandler.Instance.ResetSelected();
            Destroy(gameObject);
        }
    }
}

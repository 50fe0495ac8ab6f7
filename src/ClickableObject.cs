/*
 * Usable object whose highlight toggles a clickable flag; clicking asks a Door on the same
 * GameObject, if one exists, to change scene.
 */
using UnityEngine;

public class ClickableObject : UsableObject, IClickable
{

    private bool _clickable;
    public bool Clickable => _clickable;

    public override void HighLighting()
    {
        _clickable = true;
    }

    public override void UnhighLighting()
    {
        _clickable = false;
    }

    public void Click()
    {
        GetComponent<Door>()?.NewScene();
    }
}

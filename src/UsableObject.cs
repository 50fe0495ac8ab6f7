/*
 * Base for objects the mouse can highlight. Entering shows the outline, registers the object as
 * selected in UsableHandler and then calls the subclass hook HighLighting; leaving reverses each
 * step. The mouse callbacks go through the OnHighlighted and OnUnhighlighted actions. The base
 * handlers are bound to these actions only while the object is enabled, and other listeners can
 * subscribe to them as well.
 */
using System;
using UnityEngine;

public class UsableObject : MonoBehaviour, IUsable
{
    public Action OnHighlighted;
    public Action OnUnhighlighted;
    private HighLightObject _highLightObject;
    private SpriteRenderer _spriteRenderer;
    private void Awake()
    {
        // The outline calls need a HighLightObject on the same GameObject.
        SetSprite(GetComponent<HighLightObject>(), GetComponent<SpriteRenderer>());
    }

    private void OnEnable()
    {
        OnHighlighted += HighLightingBase;
        OnUnhighlighted += UnhighLightingBase;
    }
    private void OnDisable()
    {
        OnHighlighted -= HighLightingBase;
        OnUnhighlighted -= UnhighLightingBase;
    }

    public void HighLightingBase()
    {
        _highLightObject.EnableOutline();
        UsableHandler.Instance.SetSelected(this);
        HighLighting();
    }

    public void UnhighLightingBase()
    {
        _highLightObject.DisableOutline();
        UsableHandler.Instance.ResetSelected();
        UnhighLighting();
    }

    private void OnMouseEnter()
    {
        OnHighlighted?.Invoke();
    }
    private void OnMouseExit()
    {
        OnUnhighlighted?.Invoke();
    }

    public void SetSprite(HighLightObject highLightObject, SpriteRenderer spriteRenderer)
    {
        this._highLightObject = highLightObject;
        this._spriteRenderer = spriteRenderer;
    }

    /// <summary>
    /// Empty hooks that subclasses override; they run after the outline and the selection have been
    /// updated.
    /// </summary>
    public virtual void HighLighting()
    {
    }
    public virtual void UnhighLighting()
    {
    }
}

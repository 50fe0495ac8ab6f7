/*
 * Singleton that remembers which usable object the pointer is currently highlighting.
 */
using UnityEngine;

public class UsableHandler : MonoBehaviour
{
    private static UsableHandler instance;
    public static UsableHandler Instance => instance;

    private IUsable _currentSelectedObject;
    public IUsable CurrentSelectedObject => _currentSelectedObject;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Start()
    {
        // Stores the parent of the first TakableObject found, which Inventory later uses when it
        // spawns dropped items. The scene needs at least one TakableObject that has a parent, or
        // indexing the empty result throws.
        Inventory.SetTakable(FindObjectsOfType<TakableObject>()[0].transform.parent.gameObject);
    }

    public void SetSelected(IUsable selectedObject)
    {
        _currentSelectedObject = selectedObject;
    }

    public void ResetSelected()
    {
        _currentSelectedObject = null;
    }
}

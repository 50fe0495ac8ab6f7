/*
 * Static inventory holding one Visuals entry per UI slot, kept in step with InventorySlots. Add
 * fills the first free slot, and Remove empties the selected slot and spawns its item back into
 * the world. Empty slots share the Visuals found under the name "Empty".
 */
using UnityEngine;

public class Inventory : MonoBehaviour
{
    public static string _emptyName = "Empty";

    /// <summary>
    /// The array is sized from InventorySlotsLength, so both arrays use the same slot indices.
    /// </summary>
    private static Visuals[] _inventory = new Visuals[InventorySlots.InventorySlotsLength];

    private static GameObject _takableObjects;

    private static Visuals _empty;

    private static Inventory instance;
    public static Inventory Instance => instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        // This runs on every Inventory Awake, even when the instance was already set, and resets
        // all slots to empty.
        _empty = VisualHandler.Instance.GetVisualsFromName(_emptyName);
        for (int i = 0; i < _inventory.Length; i++)
        {
            _inventory[i] = _empty;
        }
    }

    public static void SetTakable(GameObject takableObject)
    {
        _takableObjects = takableObject;
    }

    public static void Remove()
    {
        int numberOfRemoveItem = InventorySlots.CurrentSelectedNumber;
        Visuals visual = _inventory[numberOfRemoveItem];

        // When the selected slot is empty there is nothing to drop.
        if (visual == _empty)
        {
            return;
        }
        _inventory[numberOfRemoveItem] = _empty;
        InventorySlots.ReleaseSlot(numberOfRemoveItem);
        // The item is spawned relative to the player, using the object stored by SetTakable.
        visual.InstantiateGunPrefab(PlayerController.Instance.transform, _takableObjects);
    }

    public static bool Add(Visuals item)
    {
        int freeSlotNumber = InventorySlots.FirstFreeSlot();
        // -1 means every slot is taken; the item is then not stored.
        if (freeSlotNumber == -1)
        {
            return false;
        }
        _inventory[freeSlotNumber] = item;
        InventorySlots.TakeSlot(freeSlotNumber, item);

        return true;
    }
}

/*
 * UI slots of the inventory, each registered in a static array under the number in its parent's
 * name. Each slot tracks the item name it shows and whether it is selected. Selection is global
 * through CurrentSelectedNumber, and Select also tells VisualHandler which visual to show.
 * Inventory calls TakeSlot, ReleaseSlot and FirstFreeSlot to mirror its own array, and hovering a
 * slot blocks firing until the pointer leaves.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InventorySlots : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public static int InventorySlotsLength = 8;

    public static InventorySlots[] InventorySlotsList = new InventorySlots[InventorySlotsLength];

    public static int CurrentSelectedNumber = 0;
    List<Image> _border;
    int _number;
    bool _selectedSlot;

    Image _image;

    static Color _highlight = new Color32(255, 180, 0, 255);
    static Color _selected = new Color32(30, 255, 0, 255);
    static Color _base = new Color32(255, 255, 255, 255);
    static Color _emptySlotColor = new Color(0, 0, 0, 0);
    static Color _busySlotColor = _base;

    string _name;

    private void Awake()
    {
        // The parent's name must parse as an integer below InventorySlotsLength. When a slot is
        // already registered at that index, the first one is kept and this one stops here.
        if (InventorySlotsList[_number = int.Parse(transform.parent.name)])
        {
            return;
        }

        _image = GetComponent<Image>();

        _image.color = _emptySlotColor;
        _name = "Empty";

        _selectedSlot = false;
        InventorySlotsList[_number] = this;
        _border = GetComponentsInChildren<Image>().ToList();
        // GetComponentsInChildren also returns this object's own Image, the item icon, so removing
        // it leaves only the border images.
        _border.Remove(_image);
        ChangeBorder(_base);
    }

    public void ChangeBorder(Color color)
    {
        _border.ForEach(b => { b.color = color; });
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        ChangeBorder(_highlight);
        // Firing is blocked while the pointer is over a slot and allowed again in OnPointerExit.
        PlayerInput.CanFireNow(false);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        ChangeBorder(_selectedSlot ? _selected : _base);
        PlayerInput.CanFireNow(true);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Select();
    }

    public void Select()
    {
        // The previous selection is cleared first; when it is this same slot, its border is reset
        // and then set again below.
        InventorySlotsList[CurrentSelectedNumber]._selectedSlot = false;
        InventorySlotsList[CurrentSelectedNumber].ChangeBorder(_base);

        CurrentSelectedNumber = _number;
        _selectedSlot = true;
        ChangeBorder(_selected);
        VisualHandler.Instance.SetVisual(_name);
    }

    public static void TakeSlot(int index, Visuals item)
    {
        InventorySlots selectedSlot = InventorySlotsList[index];
        selectedSlot._image.sprite = item?.Sprite;
        selectedSlot._name = item?.name;

        // A null item or one named "Empty" turns the slot empty. Every call, releases included,
        // ends by selecting this slot.
        if (item == null || item.name.Equals("Empty"))
        {
            selectedSlot._image.color = _emptySlotColor;
            selectedSlot._name = "Empty";
        }
        else
        {
            selectedSlot._image.color = _busySlotColor;
        }
        selectedSlot.Select();
    }

    public static void ReleaseSlot(int index)
    {
        TakeSlot(index, null);
    }

    public static int FirstFreeSlot()
    {
        for (int i = 0; i < InventorySlotsList.Length; i++)
        {
            // Slot names decide which slots are free, so the slot names must stay in step with
            // Inventory's array.
            if (InventorySlotsList[i]._name.Equals("Empty"))
            {
                return i;
            }
        }
        return -1;
    }

    public static void NextOrPrevSlot(int next)
    {
        // Wraps in both directions: adding the length keeps the sum non-negative, so slot 0 with
        // next -1 gives (0 - 1 + 8) % 8 = 7.
        InventorySlotsList[(CurrentSelectedNumber + next + InventorySlotsLength) % InventorySlotsLength].Select();
    }
}

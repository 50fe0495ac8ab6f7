/*
 * Shows the player's lives from Health, refreshing on each OnTakeDamage event. One frame after
 * Start, it selects the current inventory slot again.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class MainPanel : MonoBehaviour
{
    private static MainPanel instance;
    public static MainPanel Instance => instance;

    [SerializeField] private TextMeshProUGUI _livesText;
    [SerializeField] private Health _health;

    string _textForLives = "Lives: ";

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Start()
    {
        UpdateHealth();
        StartCoroutine(LastStart());
    }

    IEnumerator LastStart()
    {
        yield return null;
        SetFirstSelectedButton();
    }

    /// <summary>
    /// The handler is subscribed in OnEnable and removed in OnDisable, so a disabled panel gets no
    /// damage events.
    /// </summary>
    void OnEnable()
    {
        _health.OnTakeDamage += UpdateHealth;
    }

    void OnDisable()
    {
        _health.OnTakeDamage -= UpdateHealth;
    }

    void UpdateHealth()
    {
        // With 3 health the label reads "Lives: 3".
        _livesText.text = _textForLives + _health.CurrentHealth;
    }

    void SetFirstSelectedButton()
    {
        // Selecting again applies the selected border and sets the matching visual.
        InventorySlots.InventorySlotsList[InventorySlots.CurrentSelectedNumber].Select();
    }
}

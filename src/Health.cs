/*
 * Keeps a hit-point count from a serialized start, pushes the body away from each hit, raises
 * OnTakeDamage and destroys the GameObject at zero or below.
 */
using System;
using UnityEngine;

public class Health : MonoBehaviour, IDamageable
{
    public Action OnTakeDamage;

    [SerializeField] private int _startingHealth = 3;

    private int _currentHealth;
    private Rigidbody2D _rigidbody;

    public int CurrentHealth => _currentHealth;

    private void Awake()
    {
        _currentHealth = _startingHealth;
        _rigidbody = GetComponent<Rigidbody2D>();
    }

    public void TakeDamage(Vector2 damageSource, int damageAmount, float knockbackThrust)
    {
        _currentHealth -= damageAmount;
        // The push points away from the attacker.
        Vector2 direction = ((Vector2)transform.position - damageSource).normalized;
        _rigidbody.AddForce(direction * knockbackThrust, ForceMode2D.Impulse);
        OnTakeDamage?.Invoke();

        // Overkill still destroys: 1 health hit for 3 leaves -2.
        if (_currentHealth <= 0)
        {
            Destroy(gameObject);
        }
    }
}

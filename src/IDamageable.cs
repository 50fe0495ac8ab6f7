/*
 * Declares TakeDamage, which Health implements and Gun's shot calls.
 */
using UnityEngine;

public interface IDamageable
{
    void TakeDamage(Vector2 damageSource, int damageAmount, float knockbackThrust);
}

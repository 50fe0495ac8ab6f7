/*
 * Drives the player's melee swing: the static PlayerController.OnHit event starts one attack at a
 * time, which plays the attack animation, waits, then damages the first zombie inside a polygon
 * hit area. A cooldown coroutine then clears the lock, so with the defaults a new swing can start
 * at most every 1.1 seconds (0.1 + 1).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{
    [SerializeField] private float _timeToAttack = .1f;
    [SerializeField] private float _attackCD = 1f;
    [SerializeField] private int _damageAmount = 1;
    [SerializeField] private float _knockbackThrust = 10f;

    private PlayerAnimation _animation;
    private PolygonCollider2D _hitCollider;
    private Coroutine _attackCoroutine;

    private void Awake()
    {
        _animation = GetComponent<PlayerAnimation>();
    }

    private void Start()
    {
        // Searches from the grandparent down, so the hit area can sit beside this visual rather
        // than under it.
        _hitCollider = transform.parent.parent.GetComponentInChildren<PolygonCollider2D>();
    }

    private void OnEnable()
    {
        PlayerController.OnHit += Attacking;
    }

    private void OnDisable()
    {
        PlayerController.OnHit -= Attacking;
    }

    private void Attacking()
    {
        // A non-null handle means a swing or its cooldown is still running, so repeated OnHit
        // calls are ignored.
        if (_attackCoroutine == null)
        {
            _attackCoroutine = StartCoroutine(AttackingCoroutine());
        }
    }

    private IEnumerator AttackingCoroutine()
    {
        _animation.Attack(1);
        yield return new WaitForSeconds(_timeToAttack);
        CheckPlayerInCollider();
        _animation.Attack(0);
        StartCoroutine(AttackCDCoroutine());
    }

    private IEnumerator AttackCDCoroutine()
    {
        yield return new WaitForSeconds(_attackCD);
        // This is the only place the lock is released; if the object is disabled mid-cooldown the
        // coroutine stops, and ResetAttackCoroutine must clear it instead.
        _attackCoroutine = null;
    }

    private void CheckPlayerInCollider()
    {
        var collidersList = new List<Collider2D>();
        _hitCollider.OverlapCollider(new ContactFilter2D().NoFilter(), collidersList);

        foreach (Collider2D collider in collidersList)
        {
            // Both the layer and the name must match, and the return below means one swing damages
            // a single zombie.
            if(collider.gameObject.layer == LayerMask.NameToLayer("Zombie") &&
                collider.name.Contains("Zombie"))
            {
                collider.gameObject.GetComponent<IDamageable>()
                    .TakeDamage(transform.position, _damageAmount, _knockbackThrust);
                return;
            }
        }
    }

    public void ResetAttackCoroutine()
    {
        _attackCoroutine = null;
    }
}

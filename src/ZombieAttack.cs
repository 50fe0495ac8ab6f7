/*
 * Performs a zombie's strike whenever its parent ZombieController raises OnZombieHit, which
 * happens every frame the player stands in the hit zone. A non-null coroutine handle allows one
 * strike at a time: wait, animate, damage the first Player-layer collider overlapping the hit
 * polygon, then hold the attack pose through the cooldown before unlocking. With the defaults a
 * strike lands every 1.1 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieAttack : MonoBehaviour
{
    [SerializeField] private ZombieAnimation _animation;
    [SerializeField] private float _timeToAttack = .1f;
    [SerializeField] private float _attackCD = 1f;
    [SerializeField] private int _damageAmount = 1;
    [SerializeField] private float _knockbackThrust = 10f;

    private PolygonCollider2D _hitCollider;
    private Coroutine _attackCoroutine;
    private ZombieController _controller;

    private void Awake()
    {
        _hitCollider = GetComponent<PolygonCollider2D>();
        // Set in Awake because OnEnable, which runs right after it, subscribes through this
        // reference.
        _controller = GetComponentInParent<ZombieController>();
    }

    private void OnEnable()
    {
        _controller.OnZombieHit += Attacking;
    }

    private void OnDisable()
    {
        _controller.OnZombieHit -= Attacking;
    }

    private void Attacking()
    {
        if (_attackCoroutine == null)
        {
            _attackCoroutine = StartCoroutine(AttackingCoroutine());
        }
    }
    private IEnumerator AttackingCoroutine()
    {
        yield return new WaitForSeconds(_timeToAttack);
        _animation.Attack(1);
        CheckPlayerInCollider();
        StartCoroutine(AttackCDCoroutine());
    }

    private IEnumerator AttackCDCoroutine()
    {
        yield return new WaitForSeconds(_attackCD);
        // The attack animation stays at 1 for the whole cooldown and resets just before the lock
        // clears.
        _animation.Attack(0);
        _attackCoroutine = null;
    }

    private void CheckPlayerInCollider()
    {
        var collidersList = new List<Collider2D>();
        _hitCollider.OverlapCollider(new ContactFilter2D().NoFilter(), collidersList);

        foreach (Collider2D collider in collidersList)
        {
            if (collider.gameObject.layer == LayerMask.NameToLayer("Player"))
            {
                collider.gameObject.GetComponent<IDamageable>()
                    .TakeDamage(transform.position, _damageAmount, _knockbackThrust);
                return;
            }
        }
    }
}

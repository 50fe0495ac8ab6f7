/*
 * Moves a zombie horizontally based on flags set by child trigger zones. The Agressive zone makes
 * it run and the Move zone makes it walk. The Hit zone raises OnZombieHit every frame, which
 * pauses movement here and also drives ZombieAttack. The direction toward the player is chosen
 * once, 0.2 seconds after start.
 */
using System;
using System.Collections;
using UnityEngine;

public class ZombieController : MonoBehaviour
{
    public Action OnZombieHit;

    [SerializeField] private float _timeToStopAfterHit = .5f;
    [SerializeField] private float _moveSpeed = 1f;
    [SerializeField] private float _runSpeed = 2f;

    private bool _isWalking;
    private bool _isRunning;
    private bool _isHitting;

    private Vector2 _runDirection;

    private Rigidbody2D _rigidbody;
    private ZombieAnimation _zombieAnimation;
    private Coroutine _stopMovingCoroutine;

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        _zombieAnimation = GetComponentInChildren<ZombieAnimation>();
        _runDirection = new Vector2(1, 0);
    }

    private void Start()
    {
        StartCoroutine(DirectionCoroutine());
    }

    private void Update()
    {
        if (_isHitting)
        {
            OnZombieHit?.Invoke();
        }
    }

    void FixedUpdate()
    {
        Move();
    }

    private void OnEnable()
    {
        OnZombieHit += StopMoving;
    }

    private void OnDisable()
    {
        OnZombieHit -= StopMoving;
    }


    private IEnumerator DirectionCoroutine()
    {
        yield return new WaitForSeconds(.2f);
        Direction();
    }

    private void Move()
    {
        float speed = 0;

        // Running wins over walking, and with neither flag the zombie stops horizontally; the
        // defaults give speed 2, 1 or 0.
        if (_isRunning)
        {
            speed = _runSpeed;
        }
        else if (_isWalking)
        {
            speed = _moveSpeed;
        }

        _rigidbody.velocity = new Vector2(_runDirection.x * speed, _rigidbody.velocity.y);
        SetAnimation();
    }

    private void StopMoving()
    {
        if (_stopMovingCoroutine == null)
        {
            // The guard keeps repeated hit events during a pause from restarting it.
            _stopMovingCoroutine = StartCoroutine(StopMovingCoroutine());
        }
    }
    private IEnumerator StopMovingCoroutine()
    {
        // Saving and restoring x keeps the chosen direction; the pause lasts _timeToStopAfterHit
        // (0.5 s by default).
        float direction = _runDirection.x;
        _runDirection.x = 0;
        yield return new WaitForSeconds(_timeToStopAfterHit);
        _runDirection.x = direction;
        _stopMovingCoroutine = null;
    }
    public void Triggers(string name, bool trigger)
    {
        // Drops the first 10 characters of the trigger's name and matches the rest, so a name must
        // be at least 10 characters long; any other suffix is ignored.
        switch (name.Remove(0, 10))
        {
            case "Move":
                _isWalking = trigger;
                break;
            case "Agressive":
                _isRunning = trigger;
                break;
            case "Hit":
                _isHitting = trigger;
                break;
        }
    }

    private void Direction()
    {
        Vector2 playerCenter = PlayerController.Instance.Collider.bounds.center;
        Vector2 zombieCenter = GetComponent<Collider2D>().bounds.center;

        // Mathf.Sign returns 1 for 0, so a zombie directly under the player faces right.
        float direction = Mathf.Sign((playerCenter - zombieCenter).x);

        _runDirection = new Vector2(direction, 0);
        // A negative x scale mirrors the sprite to face left.
        transform.localScale = new Vector3(direction, 1, 1);
    }

    private void SetAnimation()
    {
        _zombieAnimation.IsRunning(_isRunning);
        _zombieAnimation.IsWalking(_isWalking);
    }
}

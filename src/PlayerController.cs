/*
 * Moves the player body from input: Move stores a direction and raises the static OnMove event,
 * whose handlers set horizontal velocity and the walk/run animation. Jump raises OnJump, which
 * adds an upward impulse only when a box at the feet overlaps ground. One instance survives scene
 * loads and extras are destroyed. Each frame the sprite faces the mouse, and that facing decides
 * whether movement counts as forward or backward.
 */
using System;
using System.Collections;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public static Action OnMove;
    public static Action OnJump;
    public static Action OnHit;

    public static PlayerController Instance { get => instance; }

    public Door CurrentDoor;
    public bool IsRunning;
    public Transform PlayerCenterTransform;

    [SerializeField] public Collider2D Collider;
    [SerializeField] private float _timeToStopAfterHit = .5f;
    [SerializeField] private float _moveSpeed = 1.5f;
    [SerializeField] private float _runSpeed = 3;
    [SerializeField] private float _jumpImpulse = 3;
    [SerializeField] private Transform _feetTransform;
    [SerializeField] private Vector2 _gruondCheck;
    [SerializeField] private LayerMask _groundMask;

    private static PlayerController instance;

    private Vector2 _runDirection;

    private Rigidbody2D _rigidbody;
    private PlayerAnimation _playerAnimation;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        _rigidbody = GetComponent<Rigidbody2D>();
    }

    private void Start()
    {
        ResetAnimation();
    }

    private void Update()
    {
        HandleSpriteFlip();
    }

    private void OnEnable()
    {
        OnMove += MovingAnimation;
        OnMove += MoveHandler;
        OnJump += Jumping;
        VisualHandler.OnResetVisual += ResetAnimation;
    }

    private void OnDisable()
    {
        OnMove -= MovingAnimation;
        OnMove -= MoveHandler;
        OnJump -= Jumping;
        VisualHandler.OnResetVisual -= ResetAnimation;
    }

    public void Move(Vector2 direction)
    {
        _runDirection = direction;
        OnMove?.Invoke();
    }

    private void MoveHandler()
    {
        if (IsRunning)
        {
            // Running against the facing uses 1.5 × walk speed instead of run speed; with the
            // defaults, facing right (scale 1) and x = -1 gives velocity -2.25, while x = 1 gives
            // 3.
            Moving(_runDirection.x * ((_runDirection.x * transform.localScale.x) < 0 ? _moveSpeed * 1.5f : _runSpeed));
        }
        else
        {
            Moving(_runDirection.x * _moveSpeed);
        }
    }

    private void Moving(float direction)
    {
        // Keeps the vertical velocity so gravity and jump impulses are not overwritten.
        _rigidbody.velocity = new Vector2(direction, _rigidbody.velocity.y);
    }

    private void MovingAnimation()
    {
        // Stays null until WaitToInit has run, so early moves skip the animation.
        if(_playerAnimation)
        {
            // Gives 1 when moving toward the facing, -1 when moving away and 0 when still; partial
            // stick values truncate to 0.
            _playerAnimation.SetWalk((int)(_runDirection.x * transform.localScale.x));
            _playerAnimation.IsRunning(IsRunning);
        }
    }

    public void Jump()
    {
        OnJump?.Invoke();
    }

    private void Jumping()
    {
        if (CheckGrounded())
        {
            _rigidbody.AddForce(Vector2.up * _jumpImpulse, ForceMode2D.Impulse);
        }
    }

    public bool CheckGrounded()
    {
        return Physics2D.OverlapBox(_feetTransform.position, _gruondCheck, 0, _groundMask) != null;
    }

    private void ResetAnimation()
    {
        StartCoroutine(WaitToInit());
    }

    private IEnumerator WaitToInit()
    {
        // Waiting for the end of the frame lets VisualHandler refresh its PlayerAnimation first,
        // whatever order the OnResetVisual handlers run in.
        yield return new WaitForEndOfFrame();
        SetAnimation();
    }

    private void SetAnimation()
    {
        _playerAnimation = VisualHandler.Instance.PlayerAnimation;
    }

    public void TransformToDoor(Door door)
    {
        transform.position = door.transform.position;
    }

    private void HandleSpriteFlip()
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (mousePos.x < transform.position.x)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
    }
}

/*
 * Turns Input System callbacks into player actions: movement and the fire button are stored and
 * applied every physics step, while jump, run, melee, inventory, use, drop and quit act at once.
 * Fire maps either to shooting or to the melee OnHit event, depending on whether the current
 * visual's gun can fire. That choice is made again after each visual reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerInput : MonoBehaviour
{
    /// <summary>
    /// Static, so a CanFireNow call from any caller pauses firing for every instance.
    /// </summary>
    private static bool _canFireNow = true;

    private Action _fireOrHit;
    private PlayerController _player;
    private Gun _gun;

    private Vector2 _movement;
    private bool _isFire;

    private void Start()
    {
        _player = PlayerController.Instance;
        _movement = Vector2.zero;
        ResetGun();
    }

    private void FixedUpdate()
    {
        _player.Move(_movement);

        // Fire is held state, so while the button is pressed the action repeats every fixed step;
        // melee swings are then limited by PlayerAttack's own lock.
        if (_isFire && _canFireNow)
        {
            _fireOrHit.Invoke();
        }
    }

    private void OnEnable()
    {
        VisualHandler.OnResetVisual += ResetGun;
    }
    private void OnDisable()
    {
        VisualHandler.OnResetVisual -= ResetGun;
    }

    private void OnMove(UnityEngine.InputSystem.InputValue input)
    {
        _movement = input.Get<Vector2>();
    }

    private void OnJump(UnityEngine.InputSystem.InputValue input)
    {
        _player.Jump();
    }

    private void OnFire(UnityEngine.InputSystem.InputValue input)
    {
        _isFire = input.isPressed;
    }

    private void OnFlashLight(UnityEngine.InputSystem.InputValue input)
    {
        _gun.OnFlashLight(input.isPressed);
    }

    private void OnRun(UnityEngine.InputSystem.InputValue input)
    {
        _player.IsRunning = input.isPressed;
    }

    private void OnHit(UnityEngine.InputSystem.InputValue input)
    {
        PlayerHit();
    }

    private void OnInventory(UnityEngine.InputSystem.InputValue input)
    {
        // Any non-positive value, including 0, moves to the previous slot.
        InventorySlots.NextOrPrevSlot(input.Get<float>() > 0 ? 1 : -1);
    }

    private void OnUse(UnityEngine.InputSystem.InputValue input)
    {
        if (UsableHandler.Instance.CurrentSelectedObject is IUsable usable)
        {
            // An object that is both takable and clickable is taken and then clicked.
            if (usable is ITakable takable)
            {
                takable.Take();
            }

            if (usable is IClickable clickable)
            {
                clickable.Click();
            }
        }
    }

    private void OnDrop(UnityEngine.InputSystem.InputValue input)
    {
        Inventory.Remove();
    }

    private void OnExit(UnityEngine.InputSystem.InputValue input)
    {
        Application.Quit();
    }

    private void PlayerHit()
    {
        PlayerController.OnHit?.Invoke();
    }

    private void PlayerShoot()
    {
        _gun.Shoot();
    }

    public static void CanFireNow(bool can)
    {
        _canFireNow = can;
    }

    private void ResetGun()
    {
        StartCoroutine(WaitToInit());
    }

    private IEnumerator WaitToInit()
    {
        // Waits so that VisualHandler has already swapped in the new Gun when this reads it.
        yield return new WaitForEndOfFrame();
        _gun = VisualHandler.Instance.Gun;

        if (_gun.CanFire)
        {
            _fireOrHit = PlayerShoot;
        }
        else
        {
            _fireOrHit = PlayerHit;
        }
    }
}

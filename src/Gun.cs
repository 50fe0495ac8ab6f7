using System.Collections;
using UnityEngine;

/// <summary>
/// Every outfit holds one. It shoots along the player's facing when the outfit can fire, and
/// carries the flashlight.
/// </summary>
public class Gun : MonoBehaviour
{
    [SerializeField] private GameObject _flashLight;
    [SerializeField] private float _range = 10f;
    [SerializeField] private float _shootCD = .3f;
    [SerializeField] private int _damageAmount = 1;
    [SerializeField] private float _knockbackThrust = 5f;

    private Coroutine _shootCoroutine;

    public bool CanFire => VisualHandler.Instance.CurrentVisual.CanFire;

    public void Shoot()
    {
        // A running cooldown drops the shot, so a held fire button fires at the cooldown's rate.
        if (_shootCoroutine != null)
        {
            return;
        }
        Vector2 direction = new Vector2(PlayerController.Instance.transform.localScale.x, 0);
        RaycastHit2D hit = Physics2D.Raycast(transform.position, direction, _range, LayerMask.GetMask("Zombie"));
        if (hit)
        {
            hit.collider.GetComponent<IDamageable>()
                .TakeDamage(transform.position, _damageAmount, _knockbackThrust);
        }
        _shootCoroutine = StartCoroutine(ShootCDCoroutine());
    }

    private IEnumerator ShootCDCoroutine()
    {
        yield return new WaitForSeconds(_shootCD);
        _shootCoroutine = null;
    }

    public void OnFlashLight(bool isOn)
    {
        _flashLight.SetActive(isOn);
    }
}

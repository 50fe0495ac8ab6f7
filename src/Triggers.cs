/*
 * Relays the player's entry into and exit from this trigger to the parent ZombieController,
 * passing this object's name so the controller can tell which zone changed; only colliders on the
 * "Player" layer count.
 */
using UnityEngine;

public class Triggers : MonoBehaviour
{
    private ZombieController _zombieController;
    private string _name;

    private void Awake()
    {
        _zombieController = transform.parent.GetComponent<ZombieController>();
        _name = gameObject.name;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            SendToController(true);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            SendToController(false);
        }
    }

    private void SendToController(bool trigger)
    {
        _zombieController.Triggers(name, trigger);
    }
}

/*
 * Moves the player between scenes through a Cinemachine camera on the same object. Start places
 * the player at the door whose name matches the player's current door and follows the player.
 * NewScene points the camera at a door and halves the zoom until it is tiny. It then records the
 * door on the player and loads the connected scene.
 */
using Cinemachine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ToNewScene : MonoBehaviour
{
    private List<Door> _doors;
    private CinemachineVirtualCamera _virtualCamera;
    private Coroutine _approximationCoroutine;

    private void Awake()
    {
        _doors = FindObjectsOfType<Door>().ToList();
        _virtualCamera = GetComponent<CinemachineVirtualCamera>();
    }

    private void Start()
    {
        foreach (Door door in _doors)
        {
            if (door.Name.Equals(PlayerController.Instance.CurrentDoor.Name))
            {
                PlayerController.Instance.TransformToDoor(door);
                continue;
            }
        }
        _virtualCamera.m_Follow = PlayerController.Instance.transform;
    }

    public void NewScene(Door door)
    {
        _virtualCamera.Follow = door.transform;

        // While a transition is already running it is not restarted, though the camera still
        // switches to the new door.
        if (_approximationCoroutine == null)
        {
            _approximationCoroutine = StartCoroutine(Approximation(door));
        }
    }

    private IEnumerator Approximation(Door door)
    {
        yield return new WaitForSeconds(0.3f);
        // A size of 5 reaches about 0.078 after six halvings, roughly 0.9 s including the first
        // delay.
        while (_virtualCamera.m_Lens.OrthographicSize > 0.1f)
        {
            _virtualCamera.m_Lens.OrthographicSize /= 2f;
            yield return new WaitForSeconds(0.1f);
        }
        PlayerController.Instance.CurrentDoor = door;
        SceneManager.LoadScene(door.ConnectedDoorSceneName);

        _approximationCoroutine = null;
    }
}

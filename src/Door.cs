/*
 * Holds a door's serialized name and scene identifiers, and hands the door to the scene's
 * ToNewScene, which carries out the move to the connected door's scene.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    [SerializeField] string _name;
    [SerializeField] string _sceneName;
    [SerializeField] string _connectedDoorSceneName;

    public string Name => _name;
    public string SceneName => _sceneName;
    public string ConnectedDoorSceneName => _connectedDoorSceneName;

    public void NewScene()
    {
        FindObjectOfType<ToNewScene>().NewScene(this);
    }
}

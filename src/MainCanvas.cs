/*
 * Keeps one MainCanvas that survives scene loads: the first instance persists, and any later copy
 * destroys its own GameObject.
 */
using UnityEngine;

public class MainCanvas : MonoBehaviour
{
    private static MainCanvas instance;
    public static MainCanvas Instance => instance;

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
    }
}

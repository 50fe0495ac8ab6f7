using UnityEngine;

[CreateAssetMenu]
public class Visuals : ScriptableObject
{
    public string Name;
    public bool CanFire;
    public Sprite Sprite;

    public GameObject Prefab;
    public GameObject GunPrefab;

    public GameObject GetPrefab()
    {
        return Prefab;
    }

    /// <summary>
    /// The copy is named after the visual, because a pickup's name is the key that takes it back.
    /// </summary>
    public void InstantiateGunPrefab(Transform playerTransform, GameObject grid)
    {
        GameObject newPrefab = Instantiate(GunPrefab);
        newPrefab.name = Name;

        newPrefab.transform.SetParent(grid.transform);
        // The local position is copied, so the result depends on grid and player sharing a
        // comparable parent space.
        newPrefab.transform.localPosition = playerTransform.localPosition;
    }
}

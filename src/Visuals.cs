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
    /// Despite the name, this creates and parents a new gun object and does not return it.
    /// </summary>
    public void GetGunPrefab(Transform playerTransform, GameObject grid)
    {
        GameObject newPrefab = Instantiate(GunPrefab);
        newPrefab.name = Name;

        newPrefab.transform.SetParent(grid.transform);
        // The local position is copied, so the result depends on grid and player sharing a
        // comparable parent space.
        newPrefab.transform.localPosition = playerTransform.localPosition;
    }
}

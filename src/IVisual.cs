/*
 * Replaces this object's children with copies of a prefab's children, keeping their names; the
 * copies are cloned from a temporary prefab instance that is destroyed afterwards.
 */
using UnityEngine;
using System.Linq;

public class IVisual : MonoBehaviour
{
    public void ResetChildren(GameObject prefab)
    {
        foreach (Transform obj in transform.Cast<Transform>().ToList())
        {
            Destroy(obj.gameObject);
        }

        GameObject temp = Instantiate(prefab);

        foreach (Transform objTemp in temp.transform)
        {
            GameObject g = Instantiate(objTemp.gameObject, this.transform);
            g.name = objTemp.name;
        }
        Destroy(temp);
    }
}

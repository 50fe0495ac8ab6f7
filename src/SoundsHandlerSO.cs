/*
 * Empty asset type that can be created from the asset menu.
 */
using UnityEngine;

[CreateAssetMenu]
public class SoundsHandlerSO : ScriptableObject
{
}

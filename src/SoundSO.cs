/*
 * Asset describing one sound: its clip and category, plus looping, volume, pitch and optional
 * random pitch settings, limited in the inspector to the ranges given.
 */
using UnityEngine;

[CreateAssetMenu]
public class SoundSO : ScriptableObject
{
    public enum AudioTypes
    {
        SFX,
        Music
    }

    public AudioTypes AudioType;
    public string Name;
    public AudioClip Clip;
    public bool Loop;

	public bool RandomizePitch;

	[Range(0f, 1f)]
	public float RandomPitchRangeModifier = 0.1f;

	[Range(0.1f, 2f)]
    public float Volume = 1f;

    [Range(0.1f, 3f)]
    public float Pitch = 1f;
}

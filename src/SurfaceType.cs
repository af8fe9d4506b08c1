/*
 * Asset holding footstep clips for one surface; the run clip may be null.
 */
using JetBrains.Annotations;
using UnityEngine;

[CreateAssetMenu(menuName = "Surface/Type")]
public class SurfaceType : ScriptableObject
{
    public AudioClip footstepsRegularSound;
    [CanBeNull] public AudioClip footstepsRunSound;
}

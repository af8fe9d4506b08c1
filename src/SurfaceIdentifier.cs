/*
 * Marks a surface object with the SurfaceType asset that holds its footstep sounds.
 */
using UnityEngine;

public class SurfaceIdentifier : MonoBehaviour
{
    public SurfaceType type;
}

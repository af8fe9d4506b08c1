/*
 * Records the surface type of the most recently entered trigger that carries a SurfaceIdentifier.
 */
using UnityEngine;

public class SurfaceDetector : MonoBehaviour
{
    public SurfaceType CurrentSurface { get; private set; }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Colliders without a SurfaceIdentifier leave the previous value in place.
        if (col.TryGetComponent(out SurfaceIdentifier surface))
        {
            CurrentSurface = surface.type;
        }
    }
}

/*
 * Enables or disables one grass batch's renderer during play, depending on whether its bounding
 * sphere is near enough to, and not wholly behind, at least one camera.
 */
using UnityEngine;

/// <summary>
/// Distance culling for a grass batch
/// </summary>
[ExecuteInEditMode]
public class ShrubberySub : MonoBehaviour
{
    public Shrubbery.Grass grass;
    public GameObject goParent;
    public float maxDistance;

    void Update()
    {
        if (!Application.isPlaying) return;
        // A zero radius skips the test and keeps the renderer's current state.
        if (grass.radius != 0)
        {
            bool visible = false;
            foreach (Camera cam in Camera.allCameras)
            {
                Vector3 dists = grass.centroid - cam.transform.position;
                float dist = dists.magnitude;
                float vdist = Vector3.Dot(cam.transform.forward, dists);
                float minDist = dist - grass.radius;
                float maxZDist = vdist + grass.radius;
                // A sphere 10 units behind a camera with radius 4 gives -6 and fails; at distance
                // 503 with radius 5, 498 passes a limit of 500.
                if (maxZDist > 0 && minDist < maxDistance)
                {
                    visible = true;
                }
            }
            grass.renderer.enabled = visible;
        }
    }

    void OnDrawGizmos()
    {
        // Green marks a batch drawn on the last culling pass and red one hidden.
        Gizmos.color = grass.renderer.enabled ? Color.green : Color.red;
        Gizmos.DrawWireSphere(grass.centroid, grass.radius);
    }
}

/*
 * Each late update, the camera moves toward the target's position plus the offset by a fraction of
 * the remaining gap. It also records the resulting velocity. It does nothing with no target or a
 * zero frame time.
 */
using UnityEngine;

public class CamSmoothFollow : MonoBehaviour
{
    public static CamSmoothFollow instance;

    public Transform target;
    public Vector3 offset = new Vector3(0, 3, -6);
    public float smoothness = 5;
    // How fast the camera moved in the last frame.
    [HideInInspector]
    public Vector3 currentVelocity;

    void Awake()
    {
        instance = this;
    }

    void LateUpdate()
    {
        if (target == null || Time.deltaTime <= 0) return;

        // The fraction is smoothness times the frame time, capped at 1. At 5 and 1/30 s, the
        // camera closes a sixth of the gap each frame.
        Vector3 next = transform.position + (target.position + offset - transform.position) * Mathf.Clamp01(smoothness * Time.deltaTime);
        currentVelocity = (next - transform.position) / Time.deltaTime;
        transform.position = next;
    }
}

using UnityEngine;

/// <summary>
/// Realtime reflections with one probe, placed at the head position mirrored below the ground plane.
/// </summary>
public class RealtimeReflection : MonoBehaviour
{
    ReflectionProbe probe;

    GameObject headPosition;

    void Awake()
    {
        probe = GetComponent<ReflectionProbe>();
        // A scene object named Head must exist at Awake.
        headPosition = GameObject.Find("Head");
    }

    // Follow the mirrored head position and re-render the probe
    void Update()
    {
        // Negating y mirrors the head across the y = 0 plane, so the reflecting ground is assumed
        // at height 0.
        transform.position = new Vector3(headPosition.transform.position.x, headPosition.transform.position.y * -1, headPosition.transform.position.z);
        // A re-render is requested every frame, so the cost grows with the frame rate.
        probe.RenderProbe();
    }
}

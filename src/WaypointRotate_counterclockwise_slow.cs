using UnityEngine;

public class WaypointRotate_counterclockwise_slow : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Positive y spin at 0.3 degrees per frame, so speed follows the frame rate.
        transform.Rotate(0.0f, 0.3f, 0.0f, Space.Self);
    }
}

using UnityEngine;

public class WaypointRotate_counterclockwise : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        // Positive y spin, opposite to the clockwise variant, at 0.7 degrees per frame.
        transform.Rotate(0.0f, 0.7f, 0.0f, Space.Self);
    }
}

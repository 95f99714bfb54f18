using UnityEngine;

public class WaypointRotate_clockwise : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        // Turns 0.7 degrees per frame, so spin speed follows the frame rate.
        transform.Rotate(0.0f, -0.7f, 0.0f, Space.Self);
    }
}

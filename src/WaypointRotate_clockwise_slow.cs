using UnityEngine;

public class WaypointRotate_clockwise_slow : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        // Turns 0.3 degrees per frame, about 18 degrees per second at 60 fps.
        transform.Rotate(0.0f, -0.3f, 0.0f, Space.Self);
    }
}
